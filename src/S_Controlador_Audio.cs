using UnityEngine;
using System.Collections;

/// <summary>
/// Music and sound effects for every scene. The music source is static and survives scene loads, so
/// music still playing when a scene loads keeps going; asking for the other music switches it.
/// </summary>
public class S_Controlador_Audio : MonoBehaviour
{
	public static AudioSource current_music;

	public AudioClip music_main_menu, music_ingame;
	public AudioClip bt_back, bt_next, bt_yes, bt_no, swipe, bt_menu, bt_grab_piece, bt_drop_piece, bt_correct, bt_incorrect, win;

	AudioSource effects;

	void Awake()
	{
		effects = gameObject.AddComponent<AudioSource>();
	}

	void Play_Music(AudioClip music)
	{
		if (current_music == null)
		{
			GameObject music_object = new GameObject("Music");
			DontDestroyOnLoad(music_object);
			current_music = music_object.AddComponent<AudioSource>();
			current_music.loop = true;
		}
		if (current_music.clip == music && current_music.isPlaying)
			return;
		current_music.clip = music;
		current_music.Play();
	}

	public void Play_Main_Menu_Music() { Play_Music(music_main_menu); }
	public void Play_Ingame_Music() { Play_Music(music_ingame); }

	public void Play_Bt_Back() { effects.PlayOneShot(bt_back); }
	public void Play_Bt_Next() { effects.PlayOneShot(bt_next); }
	public void Play_Bt_Yes() { effects.PlayOneShot(bt_yes); }
	public void Play_Bt_No() { effects.PlayOneShot(bt_no); }
	public void Play_Swipe() { effects.PlayOneShot(swipe); }
	public void Play_Bt_Menu() { effects.PlayOneShot(bt_menu); }
	public void Play_Bt_Grab_Piece() { effects.PlayOneShot(bt_grab_piece); }
	public void Play_Bt_Drop_Piece() { effects.PlayOneShot(bt_drop_piece); }
	public void Play_Bt_Correct() { effects.PlayOneShot(bt_correct); }
	public void Play_Bt_Incorrect() { effects.PlayOneShot(bt_incorrect); }

	public IEnumerator Play_Win()
	{
		effects.PlayOneShot(win);
		yield return null;
	}
}

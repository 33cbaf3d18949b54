/*
 * Scans an XML string forward one tag per Read call. Each call finds the next '<', takes the tag
 * name up to a space or '>', and marks tags starting with '/' as closing. For opening tags it
 * stores the trimmed text up to the next '<' as content. Read(endingTag) returns false at the
 * matching closing tag.
 */
using UnityEngine;
using System.Collections.Generic;

public class TinyXmlReader
{
	string xmlString = string.Empty;
	int idx;
	
	public bool isOpeningTag;
	public string tagName = string.Empty;
	public string content = string.Empty;
	
	public TinyXmlReader (string newXmlString)
	{
		xmlString = newXmlString;
	}
	
	int IndexOf(char _c, int _i)
	{
		for (int i = _i; i < xmlString.Length; i++) {
			if(xmlString[i] == _c) {
				return i;
			}
		}
		return -1;
	}
	
	public bool Read()
	{
		// Once idx becomes -1 it stays there, so every later call returns false.
		if(idx > -1)
			idx = xmlString.IndexOf("<", idx);
		
		if(idx == -1)
			return false;			
	
		idx++;
		
		int indexClose = IndexOf ('>', idx);
		int indexEmpty = IndexOf (' ', idx);
		
		if(indexEmpty == -1 || indexClose < indexEmpty) {
			indexEmpty = indexClose;
		}
		
		if(indexClose == -1) {
			return false;
		}

		tagName = xmlString.Substring(idx, indexEmpty-idx);
		
		idx = indexClose;
		
		if(tagName.StartsWith ("/"))
		{
			isOpeningTag = false; 
			tagName = tagName.Remove(0,1);
		}
		else
		{
			isOpeningTag = true;
		}
		
		if(isOpeningTag)
		{
			int indexLT = xmlString.IndexOf ("<", idx);
			
			if(indexLT == -1) {
				return false;
			}

			content = xmlString.Substring (idx+1, indexLT-idx-1);
			content = content.Trim ();
		}
		return true;
	}
		
	public bool Read(string endingTag)
	{
		bool read = Read ();
		if(tagName == endingTag && !isOpeningTag) {
			read = false;
		}
		return read;
	}
}

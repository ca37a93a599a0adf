/*
 * Asset data: an icon, a title, titled text-and-link sections and a layout flag.
 */
using UnityEngine;

public class ReadmeBE5 : ScriptableObject
{
	public Texture2D icon;
	public string title;
	public Section[] sections;
	public bool loadedLayout;

	[System.Serializable]
	public class Section
	{
		public string heading, text, linkText, url;
	}
}

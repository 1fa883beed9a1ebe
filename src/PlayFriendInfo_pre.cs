/*
 * Shows a play-offer row with an icon looked up across three loaded atlases, a title and a
 * per-second countdown, and forwards clicks to the parent's GiftSystem_pre play handler.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayFriendInfo_pre : ViewBase
{
	public UILabel Title ;
	public UILabel Time ;
	public UISprite Icon ;
	private int lastTime ;
	private GameObject father;
	private TimeSpan ts ;
	
	private UIAtlas[] PrefabIconAtlas = new UIAtlas[3];
	
	void Start()
	{
		StartCoroutine(CountDownLeftTime());
	}
	
	public void BagInfo(string tmpIcon, string tmpTitle , string tmpTime , GameObject tmpFather)
	{
		for(int i = 0 ;i < PrefabIconAtlas.Length;i++)
		{
			// Atlases are loaded by numbered path, NewIcon1 to NewIcon3.
			PrefabIconAtlas[i] = Resources.Load<UIAtlas>("Game/新UI/NewIcon"+(i+1));
		}
		for(int i = 0 ;i < PrefabIconAtlas.Length;i++)
		{
			// Every atlas is searched, so a name found in several atlases ends on the last match;
			// with no match the icon is left unchanged.
			if(PrefabIconAtlas[i].GetListOfSprites().Contains(tmpIcon + "_1"))
			{
				Icon.atlas = PrefabIconAtlas[i];
				Icon.spriteName = tmpIcon+"_1";
			}
		}
		safeUseDB();
		// tmpTime must parse as an integer number of seconds.
		lastTime = int.Parse(tmpTime);
		Title.text = tmpTitle + ":";
		father = tmpFather ;
	}
	
	private void InitTime(int tmpTime)
	{
		ts = new TimeSpan(0 , 0 , lastTime);
		Time.text = ((int)ts.TotalHours).ToString().PadLeft(2,'0') + ":" + ts.Minutes.ToString().PadLeft(2,'0') + ":" + ts.Seconds.ToString().PadLeft(2,'0');
	}
	
	private IEnumerator CountDownLeftTime()
	{	
		while(true)
		{	
			// Clamped at 0, so the label stops at 00:00:00.
			lastTime--;
			if(lastTime <= 0)
			{
				lastTime = 0 ;
			}
			InitTime(lastTime);
			yield return new WaitForSeconds(1f);
		}
	}
	
	private void OnClickButton()
	{
		father.GetComponent<GiftSystem_pre>().OnClickPlay();
	}
	
}

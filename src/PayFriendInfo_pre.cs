/*
 * Shows a purchase offer's title, bonus, VIP points and price, ticks an optional countdown once a
 * second, and forwards clicks to the parent's GiftSystem_pre pay handler.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PayFriendInfo_pre : MonoBehaviour
{
	public UILabel Title ;
	public UILabel Time ;
	public UILabel Bonus ;
	public UILabel VipPoint ;
	public UILabel Button ;

	private GameObject father ;
	private TimeSpan ts ;
	private int lastTime ;
	void Start()
	{
		StartCoroutine(CountDownLeftTime());
	}

	public void BagInfo(string tmpTitle , string tmpBonus , string tmpVipPoint , string tmpButton , string tmpTime , GameObject tmpFather)
	{
		Title.text = tmpTitle ;
		// Bonus and points must be integer strings; e.g. "1500000" is shown as "1,500,000" under a
		// culture that groups with commas.
		Bonus.text = long.Parse(tmpBonus).ToString("n0");
		VipPoint.text = "Vip Points +" + long.Parse(tmpVipPoint).ToString("n0");
		Button.text = "BUY $" + tmpButton;
		father = tmpFather ;
		// The time label is switched on only for a non-empty time; otherwise lastTime stays 0.
		if(tmpTime != string.Empty)
		{
			Time.gameObject.SetActive(true);
			lastTime = int.Parse(tmpTime);
		}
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
			// The value is decremented before display, so the first value shown is one less than
			// given, and it is clamped at 0.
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
		father.GetComponent<GiftSystem_pre>().OnClickPay();
	}
	
}

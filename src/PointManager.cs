/*
 * Keeps a running point total in PlayerPrefs; Change adds its argument, so InitPoint adds
 * "Init_Point", which defaults to 10.
 */
using UnityEngine;

public class PointManager : MonoBehaviour {

	public void InitPoint() {
		int init_point = PlayerPrefs.GetInt("Init_Point", 10);
		Change(init_point);
	}
	public void AddEventReturnGame() {
		System.DateTime dt = System.DateTime.Now;
		string date = "" + dt.Month + dt.Day;
	}

	public void Change(int point) {
 		int now_p = PlayerPrefs.GetInt("Point", 0);
		PlayerPrefs.SetInt("Point", now_p + point);
	}
}

using UnityEngine;

public class UI_MagicBook : MonoBehaviour {
	public GameObject book;
	public GameObject bookbtn;

	/// <summary>
	/// Starts with the book closed and its open button shown.
	/// </summary>
	public void Init () {
		book.SetActive (false);
		bookbtn.SetActive (true);
	}
}

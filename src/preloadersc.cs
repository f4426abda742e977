/*
 * Shows a loading bar that fills over a number of frames and then loads the Quiz scene: BulidUnits
 * steps fillamount and Update copies it to the Image each frame.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

public class preloadersc : UnityEngine.MonoBehaviour {

	[UnityEngine.SerializeField]
		private Image fill;
		[UnityEngine.SerializeField]
		private float unit;
	public float fillamount;

		// Use this for initialization
		void Start()
		{
			StartCoroutine(BulidUnits());
		}

		// Update is called once per frame
		void Update()
		{
			UpdateBar();
		}

		 public IEnumerator BulidUnits()
		{
			// With unit 4 the bar shows 0, 0.25, 0.5, 0.75 and 1 on five frames; unit must be
			// positive.
			for (int i = 0; i <= unit; i++)
			{
				fillamount = i / unit;
				yield return null;
			}
        UnityEngine.SceneManagement.SceneManager.LoadScene("Quiz");
		}


		void UpdateBar()
		{
			fill.fillAmount = fillamount;
		}


}

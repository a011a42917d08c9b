using System;
using UnityEngine;

namespace sbkadmin
{
	/// <summary>
	/// Asks for privacy consent on its panel. Its buttons call the handlers below.
	/// </summary>
	public class PrivacyDialog : MonoBehaviour
	{
		public UIWidget Panel;

		private FadeAnimatedEnable mPanelAE;
		private Action mOnAccept;
		private Action mOnReadPolicy;

		void Awake()
		{
			mPanelAE = new FadeAnimatedEnable(Panel, 0f);
		}

		public void FadeInUI(float aDuration, float aDelay, Action aOnShown, Action aOnAccept, Action aOnReadPolicy)
		{
			mOnAccept = aOnAccept;
			mOnReadPolicy = aOnReadPolicy;
			mPanelAE.Show(aDuration, aDelay, aOnShown);
		}

		public bool IsOpen()
		{
			return Panel.gameObject.activeSelf;
		}

		/// <summary>
		/// Closes the dialog, then accepts.
		/// </summary>
		public void OnAcceptButtonClicked()
		{
			mPanelAE.Hide(0f, 0f, mOnAccept);
		}

		public void OnReadPolicyButtonClicked()
		{
			mOnReadPolicy();
		}

		public void OnQuitButtonClicked()
		{
			Application.Quit();
		}
	}
}

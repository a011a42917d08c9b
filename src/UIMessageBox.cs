using System;
using UnityEngine;

/// <summary>
/// A message with Yes and No buttons, shown on a child panel so that this manager stays findable
/// while it is closed. The No button closes it.
/// </summary>
public class UIMessageBox : DRAVATROSingleManager<UIMessageBox>
{
	public GameObject Panel;
	public UILabel Title;
	public UILabel Message;
	public UILabel YesLabel;
	public UILabel NoLabel;

	private Action mOnYes;

	public void ShowWithTwoButton(string aTitle, string aMessage, string aYes, string aNo, Action aOnYes)
	{
		Title.text = aTitle;
		Message.text = aMessage;
		YesLabel.text = aYes;
		NoLabel.text = aNo;
		mOnYes = aOnYes;
		Panel.SetActive(true);
	}

	public bool IsOpen()
	{
		return Panel.activeSelf;
	}

	public void OnYesButtonClicked()
	{
		mOnYes();
		OnCloseButtonClicked();
	}

	public void OnCloseButtonClicked()
	{
		Panel.SetActive(false);
	}
}

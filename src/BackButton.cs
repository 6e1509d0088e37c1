/*
 * Handles the Escape key as a back action. The most recently added popup is closed first.
 * Otherwise a level returns to LevelSelect, and any other scene's name picks where to go. Popups
 * are kept in a shared static list that works as a stack.
 */
using System.Collections.Generic;
using UnityEngine;

public static class BackButton
{
	private static List<IPopup> popup = new List<IPopup>();

	/// <summary>
	/// This throws on an empty list, so Press reads it only after checking the count.
	/// </summary>
	private static IPopup TopPopup { get { return popup[popup.Count - 1]; } }

	public static void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Press();
		}
	}

	public static void Press()
	{
		if (popup.Count > 0)
		{
			TopPopup.RemovePopup();
			return;
		}

		if (SceneManagement.IsLevel)
		{
			SceneManagement.Load("LevelSelect");
			return;
		}

		// A scene name not listed here makes the back press do nothing.
		switch (SceneManagement.Name)
		{
			case "Menu":
				Application.Quit();
				break;
			case "Tutorial":
				var tutorialManager = Locator.Get<TutorialManager>();
				if (tutorialManager)
				{
					tutorialManager.SkipWithBackButton();
				}
				SceneManagement.Load("Menu");
				break;
			case "LevelSelect":
				SceneManagement.Load("Menu");
				break;
			case "WeaponUpgrade":
				var uiWeaponUpgradeScreen = Locator.Get<UIWeaponUpgradeScreen>();
				uiWeaponUpgradeScreen.Close();
				SceneManagement.Load("Menu");
				break;
		}
	}

	public static void AddPopup(IPopup value)
	{
		popup.Add(value);
	}
	public static void RemovePopup(IPopup value)
	{
		// Removes by reference, so a popup can leave from any position, not just the top.
		popup.Remove(value);
	}
}

/*
 * Tracks which game panels are open in a static list and notifies registered callbacks on every
 * open and close. The opened flags and isKitchenOnly are read from that list.
 */
using System;
using System.Collections.Generic;

public class PanelManager
{
	/// <summary>
	/// The list can hold a type more than once, and Remove takes out one entry per close. A panel
	/// therefore counts as open until each open has been matched by a close.
	/// </summary>
	private static List<PanelTypes> openedPanels = new List<PanelTypes> ();
	private static List<Action<PanelTypes>> panelOpenCallback = new List<Action<PanelTypes>> ();
	private static List<Action<PanelTypes>> panelCloseCallback = new List<Action<PanelTypes>> ();

	public static bool isKitchenOnly
	{
		get
		{
			return !doughOpened && !switchOpened && !pauseOpened && !exitOpened && !endGameOpened;
		}
	}

	public static void OpenPanel(PanelTypes type)
	{
		openedPanels.Add (type);
		for (int i = 0; i < panelOpenCallback.Count; i++) {
			panelOpenCallback [i].Invoke (type);
		}
	}

	public static void ClosePanel(PanelTypes type)
	{
		openedPanels.Remove (type);
		for (int i = 0; i < panelCloseCallback.Count; i++) {
			panelCloseCallback [i].Invoke (type);
		}
	}

	public static bool doughOpened
	{
		get
		{
			return openedPanels.Contains (PanelTypes.PANEL_DOUGH);
		}
	}

	public static bool switchOpened
	{
		get
		{
			return openedPanels.Contains (PanelTypes.PANEL_SWITCH);
		}
	}

	public static bool pauseOpened
	{
		get
		{
			return openedPanels.Contains (PanelTypes.PANEL_PAUSE);
		}
	}

	public static bool exitOpened
	{
		get
		{
			return openedPanels.Contains (PanelTypes.PANEL_EXIT);
		}
	}

	public static bool endGameOpened
	{
		get
		{
			return openedPanels.Contains (PanelTypes.PANEL_END_GAME);
		}
	}
}

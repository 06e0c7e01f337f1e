using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builders for the menus' standard texts and nine-slice buttons, and the queue of HUD messages
/// that the gameplay HUD's DisplayMessage shows one at a time.
/// </summary>
public class ConstantsUI
{
	private const string _BUTTON_NAME = "CustomButton";
	private const int _BUTTON_SIZE = 37;

	private static ConstantsUI _instance;

	private Queue<HudMessage> _messages;
	private bool _messageFrozen;

	public static ConstantsUI instance {
		get {
			if (_instance == null) _instance = new ConstantsUI();
			return _instance;
		}
	}

	private ConstantsUI()
	{
		_messages = new Queue<HudMessage>();
		_messageFrozen = false;
	}

	// =========================================================
	//
	// BUILDERS
	//
	// =========================================================

	/// <summary>
	/// Adds a text for pLocId, filled with pValues, at the centre of pParent and just in front of
	/// it.
	/// </summary>
	public static TextLocalized addGameText(Element pParent, string pLocId, TextAnchor pAnchor = TextAnchor.MiddleCenter, params object[] pValues)
	{
		return pParent.addElement<TextLocalized>(new TextLocalized(pLocId, pAnchor, 0, 0, 0, 0, 0, -1, 0, 0, 0, 1, 0, 0, 0, pValues));
	}

	/// <summary>
	/// Adds a button named pName at pX, pY on pParent: a small nine-slice size wide, the text for
	/// pLocId (with pValues) on it, and pDelegate called on click.
	/// </summary>
	public static ButtonPrimitive buildNineSliceButton(Element pParent, WMTweener pTween, string pLocId, WMEventDispatcher.EventDelegate pDelegate,
		float pX = 0, float pY = 0, string pName = _BUTTON_NAME, int size = _BUTTON_SIZE, params object[] pValues)
	{
		NineSliceSmall slice;
		ButtonPrimitive button = buildNineSliceButtonOutSlice(pParent, pTween, string.Empty, pDelegate, out slice, pX, pY, pName, size);
		if (pLocId != string.Empty)
		{
			addGameText(button, pLocId, TextAnchor.MiddleCenter, pValues);
		}
		return button;
	}

	/// <summary>
	/// As buildNineSliceButton, and hands back the nine-slice so the caller can resize it.
	/// </summary>
	public static ButtonPrimitive buildNineSliceButtonOutSlice(Element pParent, WMTweener pTween, string pLocId, WMEventDispatcher.EventDelegate pDelegate,
		out NineSliceSmall oSlice, float pX = 0, float pY = 0, string pName = _BUTTON_NAME, int size = _BUTTON_SIZE)
	{
		ButtonPrimitive button = pParent.addElement<ButtonPrimitive>(new ButtonPrimitive(pTween, ASSET.NONE, SPRITE.NONE, pName, pX, pY, -1));
		oSlice = button.addElement<NineSliceSmall>(new NineSliceSmall(size));
		if (pLocId != string.Empty)
		{
			addGameText(button, pLocId, TextAnchor.MiddleCenter);
		}
		button.dispatcher.addEventListener(EVENT.CLICK, pDelegate);
		return button;
	}

	// =========================================================
	//
	// HUD MESSAGES
	//
	// =========================================================

	/// <summary>
	/// Queues a message for the HUD. An empty id queues nothing.
	/// </summary>
	public void showHudMessage(string pMessageId, ITEM pItem = ITEM.NONE, SPRITE pSprite = SPRITE.NONE, params object[] pValues)
	{
		if (string.IsNullOrEmpty(pMessageId))
		{
			return;
		}
		_messages.Enqueue(new HudMessage(pMessageId, pItem, pSprite, pValues));
	}

	/// <summary>
	/// While frozen (during a level transition) messages stay queued and nextMessage hands out
	/// none.
	/// </summary>
	public void setMessageFrozen(bool pFrozen)
	{
		_messageFrozen = pFrozen;
	}

	public void clearMessageQueue()
	{
		_messages.Clear();
	}

	/// <summary>
	/// The oldest queued message, taken off the queue, or null when there is none or the queue is
	/// frozen.
	/// </summary>
	public HudMessage nextMessage()
	{
		if (_messageFrozen || _messages.Count == 0)
		{
			return null;
		}
		return _messages.Dequeue();
	}
}

/*
 * Builds a scrollable, cursor-driven list screen with a detail panel, generic over the entry type
 * T. Subclasses override the protected virtual hooks for each entry's unlock state, titles,
 * descriptions, icon and "new" flag. _buildList makes one button per entry, then the detail frame
 * and unlock counter, then the back button, which the navigation code treats as the cursor slot
 * _cursorMaxIndex. Clicking a row refreshes the detail panel and clears the previously viewed
 * row's "new" badge. Keys, held-key repeat in update and the mouse wheel move the cursor or the
 * container, and _updateListIndex keeps the selected row on screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ScreenList<T> : ScreenBase
{
  private const int _BUTTON_SEPARATION = 30;
  private const int _BUTTON_WIDTH = 150;
  private const float _SCROLL_SPEED = 900f;
  private const float _SCROLL_TOP = -120f;
  private const float _SCROLL_INIT = 0.5f;
  private const float _SCROLL_TIME = 0.05f;
  private const int _TRUNCATE_LENGTH = 15;
  private Element _tray;
  private Element _blackSquare;
  private Element _title;
  private Element _buttonContainer;
  private ButtonBase _exitButton;
  private TextLocalized _detailTitle;
  private TextLocalized _detailData;
  private TextLocalized _detailDesc;
  protected AnimatedElement _detailIcon;
  /// <summary>
  /// Holds one badge per list row, indexed like the rows and their cursor slots, so a cursor index
  /// picks its row's badge directly.
  /// </summary>
  private List<NewBadgeData> _newBadges;
  private TextLocalized _newItemTabText;
  private DisplayInput _input;
  private float _listLength;
  /// <summary>
  /// The list row to return to when the cursor leaves the back button.
  /// </summary>
  private int _lastCursorIndex;
  /// <summary>
  /// Countdown for held-key repeat. The first repeat comes after _SCROLL_INIT (half a second), then
  /// one row every _SCROLL_TIME.
  /// </summary>
  private float _scrollTimer;
  protected int _numUnlocked;
  /// <summary>
  /// The row last shown in the detail panel, or -1 before any. Its badge is cleared when another
  /// row is clicked.
  /// </summary>
  private int _lastCursorItem;
  private T _lastCursorData;
  /// <summary>
  /// Rows still marked new. _buildButton counts it up, and clearing a badge counts it down.
  /// </summary>
  private int _newItemCount;
  private bool _isController;
  protected float _unlockPercent;
  /// <summary>
  /// A latch that lets the close flow event be dispatched at most once.
  /// </summary>
  private bool _closing;

  public ScreenList(SCREEN pId) : base(pId)
  {
    this._closing = false;
  }

  public override void dispose()
  {
    this._tray = null;
    this._blackSquare = null;
    this._title = null;
    this._exitButton = null;
    this._buttonContainer = null;
    this._detailTitle = null;
    this._detailDesc = null;
    this._input = null;
    for (int index = 0; index < this._newBadges.Count; ++index)
      this._newBadges[index].dispose();
    this._newBadges = null;
    this._detailIcon = null;
    this._newItemTabText = null;
    base.dispose();
  }

  protected override void _buildScreen()
  {
  }

  protected virtual void _buildList(string pHeaderTitle, List<T> pList)
  {
    this._numUnlocked = 0;
    this._newItemCount = 0;
    this._isController = false;
    this._newBadges = new List<NewBadgeData>();
    this._tray = this.addElement<Element>(new Element(ASSET.NONE, SPRITE.NONE, "Tray", 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1f, 0.0f, 0.0f, 0.0f));
    this._blackSquare = this._tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.black_square, string.Empty, 0.0f, 0.0f, 6f, 0.0f, 0.0f, 0.0f, 1f, ConstantsApp.STAGE_WIDTH, ConstantsApp.STAGE_HEIGHT, 0.0f));
    this._tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.bg_texture_space01, string.Empty, 0.0f, 0.0f, 5f, 0.0f, 0.0f, 0.0f, 1f, -1.5f, 1.5f, 0.0f));
    this._title = this._tray.addElement<NineSliceLarge>(new NineSliceLarge(275f, 0.0f, 0.0f, 0.0f, -15f, 0.0f, 0.0f, 0.0f, 1f, 0.0f, 0.0f, 0.0f, 8));
    ConstantsUI.addGameText(this._title, pHeaderTitle, TextAnchor.MiddleCenter);
    this._buttonContainer = this._tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.NONE, "ButtonContainer", -160f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1f, 0.0f, 0.0f, 0.0f));
    // Rows must be built before the detail frame, because _buildButton counts _numUnlocked and
    // _newItemCount, which _buildDetailFrame shows and uses.
    for (int pIndex = 0; pIndex < pList.Count; ++pIndex)
      this._buildButton(pIndex, pList[pIndex]);
    // Total scroll extent at 30 units per row, so 20 rows give 600.
    this._listLength = pList.Count * _BUTTON_SEPARATION;
    this._buildDetailFrame(pList.Count);
    this._lastCursorIndex = 0;
    // -1 means no row has been viewed yet, so the click below clears no badge.
    this._lastCursorItem = -1;
    this._lastCursorData = default (T);
    // Fills the detail panel for the selected row, row 0, the only row created as selected.
    this._clickCurrentCursorButton();
    this._scrollListTo(0.0f);
    // Added after every list row, so it takes the highest cursor slot, the one the navigation code
    // treats as the back button.
    this._exitButton = this._addCursorButton(ConstantsUI.buildNineSliceButton(this._tray, this._tween, "misc_back", new WMEventDispatcher.EventDelegate(this._onButtonExitClicked), 0.0f, 0.0f, "CustomButton", 50), false, -50f, 0.0f, 0.0f);
  }

  private void _buildDetailFrame(int pTotalUnlocks)
  {
    Element frame = this._tray.addElement<NineSliceSmall>(new NineSliceSmall(250f, this._detailHeight(), 100f, this._detailY(), 0.0f, 0.0f, 0.0f, 0.0f, 1f, 0.0f, 0.0f, 0.0f, 8));
    this._detailTitle = frame.addElement<TextLocalized>(new TextLocalized("misc_list_heading", TextAnchor.UpperLeft, 0, 0.0f, 0, _SCROLL_TOP, -this._detailHeight() * 0.5f + 5f, -10f, 0.0f, 0.0f, 0.0f, 1f, 0.0f, 0.0f, 0.0f, null));
    if (this._detailTitleWrapWidth() > -1)
      this._detailTitle.setWordWrapWidth(this._detailTitleWrapWidth());
    this._detailIcon = frame.addElement<AnimatedElement>(new AnimatedElement(this._detailIconAsset(), string.Empty, 80f, -this._detailHeight() * 0.5f + 30f, -5f, 0.0f, 0.0f, 0.0f, 1f, 0.0f, 0.0f, 0.0f));
    this._detailData = frame.addElement<TextLocalized>(new TextLocalized("misc_long_georgia", TextAnchor.UpperLeft, 0, 0.0f, 0, _SCROLL_TOP, -this._detailHeight() * 0.5f + 40f, -10f, 0.0f, 0.0f, 0.0f, 1f, 0.0f, 0.0f, 0.0f, null));
    this._detailData.setWordWrapWidth(230);
    this._detailDesc = frame.addElement<TextLocalized>(new TextLocalized("misc_long_georgia_italic", TextAnchor.UpperLeft, 0, 0.0f, 0, _SCROLL_TOP, -this._detailHeight() * 0.5f + 40f, -10f, 0.0f, 0.0f, 0.0f, 1f, 0.0f, 0.0f, 0.0f, null));
    this._detailDesc.setWordWrapWidth(230);
    // Shows the unlocked count over the total, using the counts fixed during the row build.
    frame.addElement<TextLocalized>(new TextLocalized("misc_unlock_num", TextAnchor.MiddleLeft, 0, 0.0f, 0, -125f, this._detailHeight() * 0.5f + 20f, 0.0f, 0.0f, 0.0f, 0.0f, 1f, 0.0f, 0.0f, 0.0f, new object[2]
    {
      this._numUnlocked,
      pTotalUnlocks
    }));
    // The fraction of rows unlocked, e.g. 35 of 140 gives 0.25. With no rows it is a float 0/0,
    // which is NaN.
    this._unlockPercent = (float) this._numUnlocked / (float) pTotalUnlocks;
    this._newItemTabText = frame.addElement<TextLocalized>(new TextLocalized("misc_list_tab_info", TextAnchor.MiddleRight, 0, 0.0f, 0, 115f, this._detailHeight() * 0.5f + 20f, 0.0f, 0.0f, 0.0f, 0.0f, 1f, 0.0f, 0.0f, 0.0f, null));
    this._input = frame.addElement<DisplayInput>(new DisplayInput(INPUT_TYPE.PLAYER_UI_TAB, 125f, this._detailHeight() * 0.5f + 20f, 0.0f, 8, 0.25f, 0.6f, true));
    this._refreshNewNotificationText();
  }

  private void _buildButton(int pIndex, T pData)
  {
    // Each row sits 30 units below the previous one inside the container, so scrolling moves only
    // the container.
    ButtonBase button = this._addCursorButton(ConstantsUI.buildNineSliceButton(this._buttonContainer, this._tween, string.Empty, new WMEventDispatcher.EventDelegate(this._onListButtonClick), 0.0f, pIndex * _BUTTON_SEPARATION, "UnlockButton", _BUTTON_WIDTH), pIndex == 0, -105f, 0.0f, 0.0f);
    TextLocalized textLocalized = button.addElement<TextLocalized>(new TextLocalized("misc_unknown", TextAnchor.MiddleLeft, 0, 0.0f, 0, -72f, 0.0f, -3f, 0.0f, 0.0f, 0.0f, 1f, 0.0f, 0.0f, 0.0f, null));
    string pTitleString = string.Empty;
    BADGE_STATE pState;
    // Unlocked rows get their real title and a NEW star if still new. Locked rows get the generic
    // unknown title, a lock badge and the locked click sound.
    if (this._testItemUnlocked(pData))
    {
      ++this._numUnlocked;
      pTitleString = this._titlePreLocalized(pData);
      if (this._isNew(pData))
      {
        pState = BADGE_STATE.NEW;
        ++this._newItemCount;
      }
      else
        pState = BADGE_STATE.HIDDEN;
    }
    else
    {
      button.clickSoundOverride = SOUND.deathstate_sfx_UI_locked;
      pTitleString = SolterexCloud.instance.localization.getLocalizationString("misc_unknown");
      pState = BADGE_STATE.LOCKED;
    }
    NewBadgeData newBadgeData = new NewBadgeData(pState);
    this._newBadges.Add(newBadgeData);
    button.addElement<Element>(newBadgeData.image);
    // Titles over 16 characters are cut to their first 15 and shown through the truncate key. A
    // title of exactly 16 characters is shown whole.
    if (pTitleString.Length > 16)
      textLocalized.setText("misc_truncate", pTitleString.Substring(0, _TRUNCATE_LENGTH));
    else
      textLocalized.setText("misc_list_header", pTitleString);
    // The row's entry and index travel on the button's dispatch data, which _onListButtonClick
    // reads back.
    button.addDispatchData("list", pData);
    button.addDispatchData("index", pIndex);
  }

  protected virtual FLOW _closeFlowEvent()
  {
    return FLOW.UNLOCKS_CLOSE;
  }

  protected virtual int _detailHeight()
  {
    return 200;
  }

  protected virtual float _detailY()
  {
    return 70f;
  }

  protected virtual int _detailTitleWrapWidth()
  {
    return -1;
  }

  protected virtual ASSET _detailIconAsset()
  {
    return ASSET.NONE;
  }

  protected virtual bool _testItemUnlocked(T pItem)
  {
    return true;
  }

  protected virtual string _titlePreLocalized(T pItem)
  {
    return "MISSING TITLE";
  }

  protected virtual string _descDataPreLocalized(T pItem)
  {
    return string.Empty;
  }

  protected virtual string _descTextPreLocalized(T pItem)
  {
    return string.Empty;
  }

  protected virtual string _descUnknownPreLocalized(T pItem)
  {
    return "MISSING UNKNOWN TEXT";
  }

  protected virtual bool _isNew(T pItem)
  {
    return false;
  }

  protected virtual void _setIsNew(T pItem, bool pNew)
  {
  }

  protected virtual void _showIcon(T pItem)
  {
  }

  protected virtual void _hideIcon(T pItem)
  {
  }

  private void _onListButtonClick(WMEvent pEvent)
  {
    T data = (T) pEvent.data.getObject("list");
    int index = pEvent.data.getInt("index");
    // Leaving a row marks it seen: the previous row's star is hidden, the count drops and the
    // subclass is told. A star therefore goes away only once another row is chosen. The visibility
    // check stops a row from being counted twice.
    if (this._lastCursorItem != -1 && this._newBadges[this._lastCursorItem].image.visible && this._newBadges[this._lastCursorItem].isNew)
    {
      --this._newItemCount;
      this._newBadges[this._lastCursorItem].image.visible = false;
      this._setIsNew(this._lastCursorData, false);
    }
    // This refresh counts the row under the cursor as already seen.
    this._refreshNewNotificationText();
    this._lastCursorItem = index;
    this._lastCursorData = data;
    this._refreshDisplay(data);
  }

  private void _refreshDisplay(T pItem)
  {
    if (this._testItemUnlocked(pItem))
    {
      this._detailTitle.setText("misc_list_heading", this._titlePreLocalized(pItem));
      this._detailTitle.render();
      // Each text block starts 10 units below the previous block's line height. When the data text
      // is empty, that block is blanked and the description moves up to take its place.
      float nextY = this._detailTitle.y + this._detailTitle.lineHeight() + 10f;
      string dataText = this._descDataPreLocalized(pItem);
      if (dataText.Length > 0)
      {
        this._detailData.setText("misc_long_georgia", dataText);
        this._detailData.y = nextY;
        this._detailData.render();
        nextY = this._detailData.y + this._detailData.lineHeight() + 10f;
      }
      else
        this._detailData.setText(string.Empty);
      this._detailDesc.setText("misc_long_georgia_italic", this._descTextPreLocalized(pItem));
      this._detailDesc.y = nextY;
      this._showIcon(pItem);
    }
    else
    {
      // Locked entries show the generic unknown title, no data line and the subclass's unknown
      // text, and hide the icon.
      this._detailTitle.setText("misc_list_heading", SolterexCloud.instance.localization.getLocalizationString("misc_unknown"));
      this._detailData.setText(string.Empty);
      this._detailDesc.setText("misc_long_georgia", this._descUnknownPreLocalized(pItem));
      this._detailData.y = this._detailTitle.y + this._detailTitle.lineHeight() + 10f;
      this._hideIcon(pItem);
    }
  }

  protected override void _onViewportResize()
  {
    // Pins the title near the top edge and the back button at the top-right corner, and stretches
    // the backdrop to the stage width.
    this._title.pos.y = -ConstantsApp.STAGE_CENTER_Y + 40f;
    this._exitButton.pos.to(ConstantsApp.STAGE_CENTER_X - 57f, -ConstantsApp.STAGE_CENTER_Y + 30f, 0.0f);
    this._blackSquare.scaleX = ConstantsApp.STAGE_WIDTH;
    this.render();
  }

  private void _onButtonExitClicked(WMEvent pEvent)
  {
    // Shared by the back button and the deny key.
    if (!this._isOnTop || this._closing)
      return;
    this._closing = true;
    ConstantsApp.dispatchFlowEvent(this._closeFlowEvent());
  }

  protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
  {
    if (!this._isOnTop || this._state != SCREEN_STATE.OPEN || this._closing)
      return;
    switch (pPhase)
    {
      case INPUT_PHASE.DOWN:
        switch (pInput)
        {
          case INPUT_TYPE.UI_UP:
            this._doButtonUp();
            // The press itself moves one row. The longer _SCROLL_INIT then delays the held-key
            // repeat in update.
            this._scrollTimer = _SCROLL_INIT;
            break;
          case INPUT_TYPE.UI_DOWN:
            this._doButtonDown();
            this._scrollTimer = _SCROLL_INIT;
            break;
          // Left from the back button returns to the remembered row. Right from a row remembers it
          // and jumps to the back button, so the two keys toggle between the list and the back
          // button.
          case INPUT_TYPE.UI_LEFT:
            if (this._currentCursorIndex == this._cursorMaxIndex)
              this._currentCursorIndex = this._lastCursorIndex;
            this._updateListIndex();
            break;
          case INPUT_TYPE.UI_RIGHT:
            if (this._currentCursorIndex < this._cursorMaxIndex)
            {
              this._lastCursorIndex = this._currentCursorIndex;
              this._currentCursorIndex = this._cursorMaxIndex;
            }
            this._updateListIndex();
            break;
          case INPUT_TYPE.PLAYER_UI_CONFIRM:
            this._clickCurrentCursorButton();
            break;
          case INPUT_TYPE.PLAYER_UI_DENY:
            this._onButtonExitClicked(null);
            break;
          case INPUT_TYPE.PLAYER_UI_TAB:
            // Tab jumps to a row still marked new.
            this._scrollToNextNewItem();
            break;
        }
        break;
    }
  }

  private void _scrollToNextNewItem()
  {
    // Scans from the top, so the first remaining new row is chosen wherever the cursor is. The
    // current row is skipped because it clears when left. With none left, the current row is
    // clicked again.
    for (int index = 0; index < this._newBadges.Count; ++index)
    {
      if (this._newBadges[index].image.visible && index != this._currentCursorIndex && this._newBadges[index].isNew)
      {
        this._currentCursorIndex = index;
        this._updateListIndex();
        this._clickCurrentCursorButton();
        return;
      }
    }
    this._clickCurrentCursorButton();
  }

  private void _doButtonDown()
  {
    // Down from the back button returns to the list. Within the list it stops at the last row
    // (cursor max minus one), so holding down never lands on the back button.
    if (this._currentCursorIndex == this._cursorMaxIndex)
    {
      this._currentCursorIndex = this._lastCursorIndex;
    }
    else
    {
      if (this._currentCursorIndex < this._cursorMaxIndex - 1)
      {
        this._cursorInc(false);
        this._lastCursorIndex = this._currentCursorIndex;
        this._clickCurrentCursorButton();
      }
    }
    this._updateListIndex();
    this._cursorChangeTimeout = -1f;
    this._scrollTimer = _SCROLL_TIME;
  }

  private void _doButtonUp()
  {
    // Up does nothing while the cursor is on the back button.
    if (this._currentCursorIndex == this._cursorMaxIndex)
      return;
    this._cursorDec(false);
    this._lastCursorIndex = this._currentCursorIndex;
    this._updateListIndex();
    this._clickCurrentCursorButton();
    this._cursorChangeTimeout = -1f;
    this._scrollTimer = _SCROLL_TIME;
  }

  public override void update(float dt)
  {
    base.update(dt);
    this._updateNewNotification();
    // The mouse wheel takes priority over held keys. It scrolls the container at 900 units per
    // second without moving the cursor. A held up or down key repeats once _scrollTimer runs out.
    if (SolterexCloud.instance.input.getInput(INPUT_TYPE.MOUSE_SCROLL_DOWN))
    {
      this._scrollList(_SCROLL_SPEED * dt);
    }
    else
    {
      if (SolterexCloud.instance.input.getInput(INPUT_TYPE.MOUSE_SCROLL_UP))
      {
        this._scrollList(-_SCROLL_SPEED * dt);
      }
      else
      {
        if (SolterexCloud.instance.input.getInput(INPUT_TYPE.UI_UP))
        {
          this._scrollTimer -= dt;
          if (this._scrollTimer >= 0.0f)
            return;
          this._doButtonUp();
        }
        else
        {
          if (!SolterexCloud.instance.input.getInput(INPUT_TYPE.UI_DOWN))
            return;
          this._scrollTimer -= dt;
          if (this._scrollTimer >= 0.0f)
            return;
          this._doButtonDown();
        }
      }
    }
  }

  private void _updateNewNotification()
  {
    // Re-renders the tab hint only when the input mode flips between controller and not, then
    // records the new mode.
    if (this._isController == SolterexCloud.instance.input.controllerActive())
      return;
    this._refreshNewNotificationText();
    this._isController = !this._isController;
  }

  private void _refreshNewNotificationText()
  {
    // Once the hint is hidden, it stays hidden. Nothing is updated while the cursor is on the back
    // button, which has no row badge to read.
    if (!this._newItemTabText.visible || this._currentCursorIndex >= this._cursorMaxIndex)
      return;
    int remainingNew = this._newItemCount;
    // Example: 3 new rows with the cursor on one of them shows 2. When the count reaches 0, the
    // hint and its input prompt are hidden.
    if (this._newBadges[this._currentCursorIndex].image.visible && this._newBadges[this._currentCursorIndex].isNew)
      --remainingNew;
    if (remainingNew < 1)
    {
      this._newItemTabText.visible = false;
      this._input.visible = false;
    }
    this._newItemTabText.setText("misc_list_tab_info", remainingNew);
  }

  private void _scrollList(float pAmt)
  {
    this._scrollListTo(this._buttonContainer.pos.y + pAmt);
  }

  private void _scrollListTo(float pY)
  {
    // Lists shorter than STAGE_CENTER_Y stay pinned at _SCROLL_TOP. Longer lists are clamped
    // between -_listLength + STAGE_CENTER_Y and _SCROLL_TOP, e.g. a center of 180 and 600 units of
    // rows give -420 to -120.
    if (this._listLength < ConstantsApp.STAGE_CENTER_Y)
    {
      this._buttonContainer.pos.y = _SCROLL_TOP;
    }
    else
    {
      float clampedY = Mathf.Clamp(pY, -this._listLength + ConstantsApp.STAGE_CENTER_Y, _SCROLL_TOP);
      this._buttonContainer.pos.y = clampedY;
    }
  }

  private void _updateListIndex()
  {
    if (this._currentCursorIndex == this._cursorMaxIndex)
      return;
    // A row's screen y is the container y plus 30 per row. The loops scroll in 30-unit steps until
    // that y lies between _SCROLL_TOP and 5 units above STAGE_CENTER_Y. Example: container at
    // -120, row 12 and a center of 180 give 240, and three steps bring it to 150.
    float buttonY = this._buttonContainer.pos.y + this._currentCursorIndex * _BUTTON_SEPARATION;
    while (buttonY > ConstantsApp.STAGE_CENTER_Y - 5f)
    {
      this._scrollList(-30f);
      buttonY = this._buttonContainer.pos.y + this._currentCursorIndex * _BUTTON_SEPARATION;
    }
    while (buttonY < _SCROLL_TOP)
    {
      this._scrollList(30f);
      buttonY = this._buttonContainer.pos.y + this._currentCursorIndex * _BUTTON_SEPARATION;
    }
  }
}

/// <summary>
/// The badge shown on each list row: NEW gets a yellow star, LOCKED a grey lock, and HIDDEN shows
/// no image.
/// </summary>
internal class NewBadgeData
{
  public Element image;
  private BADGE_STATE _state;

  public NewBadgeData(BADGE_STATE pState)
  {
    this.image = new Element(ASSET.TintSprite, SPRITE.NONE, string.Empty, 70f, 0.0f, -5f, 0.0f, 0.0f, 0.0f, 2f, 0.0f, 0.0f, 0.0f);
    this._state = pState;
    switch (this._state)
    {
      case BADGE_STATE.NEW:
        this.image.setSprite(SPRITE.menu_icons_star, false);
        this.image.setColor(1f, 1f, 0.0f, 1f);
        break;
      case BADGE_STATE.HIDDEN:
        this.image.visible = false;
        break;
      case BADGE_STATE.LOCKED:
        this.image.setSprite(SPRITE.menu_icons_lock, false);
        this.image.setColor(0.5f, 0.5f, 0.5f, 1f);
        break;
    }
  }

  public void dispose()
  {
    this.image = null;
  }

  /// <summary>
  /// Reflects the state given at construction and stays true after the star is hidden, so callers
  /// also check image.visible.
  /// </summary>
  public bool isNew
  {
    get
    {
      return this._state == BADGE_STATE.NEW;
    }
  }
}

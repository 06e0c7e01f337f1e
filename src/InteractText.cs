/*
 * Floating interaction prompt made of a title, an input icon and a nine-slice backdrop, all on the
 * Front sorting layer. Callers stage text with setTitleInteractText, which replaces a localization
 * key with its string when one exists. They then call commitText to apply it. Nothing on screen
 * changes until that commit.
 */
using UnityEngine;

public class InteractText:TileEntity
{
	NineSliceTransparent _slice;
	TextLocalized _title;
	string _currentText;
	string _newText;
	DisplayInput _input;

	public InteractText(float x, float y)
		:base(ENTITY_TYPE.NON_TRACKED, ASSET.NONE, "InteractText")
	{
		this._slice = this.addElement<NineSliceTransparent>(new NineSliceTransparent(100, 0, 0, 0, 5, 0, 0, 0, 1, 0, 0, 0));
		this._slice.alpha = 0;
		this._slice.setRenderDepth(10);
		this._title = this.addElement<TextLocalized>(new TextLocalized("player_int_base", TextAnchor.MiddleCenter, 0, 0, 0, 0, -5, 0, 0, 0, 0, 0.25f));
		this._currentText = this._newText = string.Empty;
		this._input = this.addElement<DisplayInput>(new DisplayInput(INPUT_TYPE.PLAYER_INTERACT, 0, 4, -1));
		this._input.setTextColor(0.6f, 0.6f, 0.6f, 1f);
		this._input.setRenderDepth(15);
		this._input.alpha = 0;
		this._title.setText(string.Empty);
		this._title.setRenderDepth(15);
	}

	override public void dispose()
	{
		base.dispose();
		this._title = null;
		this._currentText = null;
		this._newText = null;
		this._input = null;
		this._slice = null;
	}

	/// <summary>
	/// Stages the text and moves the prompt. The new text still appears only after commitText.
	/// </summary>
	public void setTitleInteractText(string pText, float pX, float pY, float pOY, int pSortYMod)
	{
		setTitleInteractText(pText);
		this._pos.to(pX, pY);
		this.offsetY = pOY;
    }

	/// <summary>
	/// Stages pText without moving the prompt (an empty text clears it at commitText).
	/// </summary>
	public void setTitleInteractText(string pText)
	{
		this._newText = pText;
		if (SolterexCloud.instance.localization.hasLocalizationData(this._newText))
		{
			this._newText = SolterexCloud.instance.localization.getLocalizationString(this._newText);
		}
	}

    public void commitText()
    {
        // An unchanged text returns before any work, which also skips the sorting-layer calls
        // below. Because _currentText starts empty, committing an empty text first does nothing.
        if (this._currentText.Equals(this._newText))
        {
            return;
        }
        this._currentText = this._newText;

        if (this._currentText == string.Empty)
        {
            this._title.setText(string.Empty);
            this._slice.alpha = 0;
            this._input.alpha = 0;
        }
        else
        {
            this._title.setText("player_int_base", this._currentText, string.Empty);
            this._slice.alpha = 1;
            this._input.alpha = 1;
            // The width is measured after setText so the backdrop fits the new title, with 10
            // units of padding: a title 80 wide gives a slice 90 wide.
            this._slice.width = this._title.bounds.size.x + 10;
        }
        this._slice.setSortingLayer("Front");
        this._title.setSortingLayer("Front");
        this._input.setSortingLayer("Front");
	}
}

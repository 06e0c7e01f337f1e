/*
 * Shows a boss's name, description and health bar, driven by REGISTER_BOSS events and a per-frame
 * state machine. _onRegisterBoss fills the texts and picks NAME or NAME_AND_HEALTH. update then
 * watches the boss, tweens the drawn health and the bar colour when health changes, and closes the
 * panel when the boss is deleted or dead, or when the name timer runs out. Every frame ends with
 * _renderBar laying out the frame and fill from the tweened width and health.
 */
using System.Collections.Generic;
using UnityEngine;

public class DisplayBossHealth : Element
{
	/// <summary>
	/// Full bar width that _openBar tweens barWidthCurrent up to; _closeBar tweens it back to 0.
	/// </summary>
	const float _BAR_OPEN_WIDTH = 175;
	/// <summary>
	/// Seconds the name stays up in NAME mode; _openTitles reloads it on each registration.
	/// </summary>
	const float _TITLE_TIMER = 5;

	EnemyBase _boss;
	WMTweener _tween;
	
	Element _healthTray;
	Element _leftWing;
	Element _rightWing;
	Element _back;
	Element _bar;
	Element _nameBack;
	TextLocalized _title;
	TextLocalized _description;
	bool _titlesOn;

	/// <summary>
	/// _bossHealthLast is the last health read from the boss, _bossHealthCurrent the tweened value
	/// that is drawn, and _bossHealthMax the health at registration, which counts as 100%.
	/// </summary>
	float _bossHealthLast; 
	float _bossHealthCurrent;
	float _bossHealthMax;
	
	float _originWidthFill;
	float _originWidthBar;
	float _barWidthCurrent;

	float _titleTimer;

	DISPLAY_TYPE _displayType;
	
	public DisplayBossHealth(WMTweener pTween)
		: base(ASSET.NONE, SPRITE.NONE, "BossHealth", 0, -ConstantsApp.STAGE_CENTER_Y, -1)
	{
		_titlesOn = false;
		_displayType = DISPLAY_TYPE.HIDDEN;

		_nameBack	= addElement<Element>(new Element(ASSET.NONE, SPRITE.hud_bossmeter_shadow, string.Empty, 0, -1, -1));
		_nameBack.root.layer = 8;
		_title = _nameBack.addElement<TextLocalized>(new TextLocalized("boss_title_empty", TextAnchor.MiddleCenter, 0, 0, 0, 0,10,-2));
		_title.setColor(1,0,1);
		_description = _nameBack.addElement<TextLocalized>(new TextLocalized("boss_desc_empty", TextAnchor.MiddleCenter, 0, 0, 0, 0,20,-2));
		
		_healthTray	= addElement<Element>(new Element(ASSET.NONE, SPRITE.NONE, "Meter", 0, 30,0));
		_healthTray.root.layer = 8;
		_leftWing	= _healthTray.addElement<Element>(new Element(ASSET.NONE, SPRITE.hud_bossmeter_health_frame_slice01, string.Empty, -1, 0, -4));
		_rightWing	= _healthTray.addElement<Element>(new Element(ASSET.NONE, SPRITE.hud_bossmeter_health_frame_slice03, string.Empty,  1, 0, -4));
		_back		= _healthTray.addElement<Element>(new Element(ASSET.NONE, SPRITE.hud_bossmeter_health_frame_slice02, string.Empty,  0, 0, -3));
		_bar		= _healthTray.addElement<Element>(new Element(ASSET.NONE, SPRITE.hud_bossmeter_health_frame_fill,	  string.Empty,  0, 4, -5));
		
		_tween = pTween;
		_boss = null;
		
		_bossHealthLast = _bossHealthCurrent = _bossHealthMax = 1;
		
		// Both widths are read before the _renderBar(0) call below, which divides by them.
		_originWidthBar = _back.sprite.bounds.size.x;
		_originWidthFill = _bar.sprite.bounds.size.x;
		
		_barWidthCurrent = 0;
		
		// The panel starts fully transparent; _openBar and _openTitles fade the tray and the name
		// panel in.
		_healthTray.alpha = 0;
		_renderBar(0);
		_nameBack.alpha = 0;
	}
	
	public override void dispose()
	{
		base.dispose();
		
		_boss = null;
		_tween = null;
		_healthTray = null;
		_leftWing = null;
		_rightWing = null;
		_back = null;
		_bar = null;
	}

	#region events
	protected override void _addEventListeners()
	{
		base._addEventListeners();
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.REGISTER_BOSS, _onRegisterBoss);
	}
	
	protected override void _removeEventListeners()
	{
		base._removeEventListeners();
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.REGISTER_BOSS, _onRegisterBoss);
	}
	#endregion events

	#region get / set
	/// <summary>
	/// bossHealthCurrent and barWidthCurrent are tween targets, named by these same strings in
	/// update, _openBar and _closeBar.
	/// </summary>
	public float bossHealthCurrent
	{
		get { return _bossHealthCurrent; }
		set { _bossHealthCurrent = value; }
	}
	
	public float barWidthCurrent
	{
		get { return _barWidthCurrent; }
		set { _barWidthCurrent = value; }
	}
	#endregion get / set

	#region doers
	private void _openTitles()
	{
		// The timer resets even when the titles are already up, so a new registration restarts the
		// countdown, but the fade-in runs only once.
		_titleTimer = _TITLE_TIMER;
		if (_titlesOn)
		{
			return;
		}

		_titlesOn = true;
		_tween.tween(_nameBack, 0.3f, new Dictionary<string, float>() {{ "alpha", 1 }});
	}
	
	private void _closeTitles()
	{
		_titlesOn = false;
		_tween.tween(_nameBack, 0.3f, new Dictionary<string, float>() {{ "alpha", 0 }}, true, EASE.LINEAR, 0.3f);
	}

	
	private void _openBar()
	{
		_tween.tween(this,   0.3f, new Dictionary<string, float>() {{ "barWidthCurrent", _BAR_OPEN_WIDTH }}, true, EASE.EASE,   0.2f, "bar",    0);
		_tween.tween(_healthTray, 0.1f, new Dictionary<string, float>() {{ "alpha", 1 }},			  true, EASE.LINEAR, 0.2f);
		
		// At registration _bossHealthLast equals _bossHealthMax, so this is the full-health colour
		// (1,0,1).
		Color health = _getColorForHealth();
		_bar.setColor(health.r, health.g, health.b, 1);
	}
	
	private void _closeBar()
	{
		_tween.tween(this,   0.3f, new Dictionary<string, float>() {{ "barWidthCurrent",  0 }},	true, EASE.EASE,   0, "bar",    0);
		_tween.tween(_healthTray, 0.1f, new Dictionary<string, float>() {{ "alpha", 0 }},			true, EASE.LINEAR, 0.2f);
		
		_closeTitles();
	}
	#endregion doers

	#region events

	private void _onRegisterBoss(WMEvent pEvent)
	{
		_boss = pEvent.data.getObject<EnemyBase>("boss");
		
		_title.setText(_boss.textTitle());
		_description.setText(_boss.textDesc());
		
		// Without "health", only the name shows, and the health fields keep whatever values they
		// had before.
		if (!pEvent.data.getBool("health"))
		{
			_openTitles();
			_displayType = DISPLAY_TYPE.NAME;
		}
		else
		{
			// All three are set to the current health, so the bar starts at 100% and later hits
			// show as fractions of this value.
			_bossHealthLast = _bossHealthMax = _bossHealthCurrent = _boss.currentHealth;
			_openBar();
			_openTitles();
			_displayType = DISPLAY_TYPE.NAME_AND_HEALTH;
		}
	}

	#endregion events

	public override void update(float dt)
	{
		base.update(dt);

		switch (_displayType)
		{
			case DISPLAY_TYPE.NAME_AND_HEALTH:
				// This check comes before the health compare, so a dead or removed boss closes the
				// bar instead of tweening it to zero.
				if (_boss.doDelete || _boss.currentHealth <= 0)
				{
					_closeBar();
					_displayType = DISPLAY_TYPE.HIDDEN;
					// Returning here skips _renderBar for this frame; the HIDDEN frames that
					// follow keep drawing the shrinking width.
					return;
				}
				else if (_bossHealthLast != _boss.currentHealth)
				{
					_bossHealthLast = _boss.currentHealth;
					Color health = _getColorForHealth();
					// The drawn health moves to the new value over 0.2 s while the colour tweens
					// to the new ratio; for example, 40 of 100 fades the bar to (0,1,1).
					_tween.tween(this, 0.2f, new Dictionary<string, float>() {{ "bossHealthCurrent", _bossHealthLast }}, true, EASE.EASE, 0, "health");
					_tween.tween(_bar, 0.2f, new Dictionary<string, float>() {{ "red", health.r }, { "green", health.g }, { "blue", health.b }}, true, EASE.EASE);
					
				}
				break;
			case DISPLAY_TYPE.NAME:
				// Only this mode counts the timer down; in NAME_AND_HEALTH the titles stay up
				// until the bar closes.
				_titleTimer -= dt;
				if (_boss.doDelete || _boss.currentHealth <= 0 || _titleTimer <= 0)
				{
					_closeTitles();
					_displayType = DISPLAY_TYPE.HIDDEN;
				}
				break;
		}
		// This runs in every state, HIDDEN included, so closing tweens keep visibly shrinking the
		// bar.
		_renderBar(_barWidthCurrent);
	}
	
	private void _renderBar(float pWidth)
	{
		// The wings sit at ±floor(width/2); a width of 175 puts them at -87 and 87.
		_leftWing.pos.x		= -Mathf.FloorToInt(pWidth * 0.5f);
		_rightWing.pos.x	= Mathf.FloorToInt(pWidth * 0.5f);
		_back.pos.x			= _leftWing.pos.x - 1;
		// Scales are whole numbers, so a span narrower than the sprite gives 0; with a 1-unit-wide
		// back sprite, width 175 gives scaleX 177.
		_back.scaleX		= Mathf.FloorToInt((pWidth + 2) / _originWidthBar);
		_bar.pos.x			= _leftWing.pos.x;
		
		// The ratio is clamped to 0..1 so the fill never exceeds the frame or turns negative; 30
		// of 60 health fills half the width.
		float percent = Mathf.Clamp((_bossHealthCurrent / _bossHealthMax), 0, 1);
		
		_bar.scaleX			= Mathf.FloorToInt((pWidth * percent) / _originWidthFill);
	}
	
	private Color _getColorForHealth()
	{
		// The colour starts at (1,0,1) above half health. Both checks run in order, so 20 of 100
		// first sets (0,1,1) and then ends at (0.75,0,0).
		Color color = new Color(1, 0, 1);
		float percent = Mathf.Clamp((_bossHealthLast / _bossHealthMax), 0, 1);
		if (percent <= 0.5f)
		{
			color.r = 0;
			color.g = 1;
		}
		if (percent <= 0.25f)
		{
			color.r = 0.75f;
			color.g = 0;
			color.b = 0;
		}
		
		return color;
	}
		

	/// <summary>
	/// HIDDEN has no case in update, so in that state the display only keeps calling _renderBar.
	/// </summary>
	private enum DISPLAY_TYPE
	{
		HIDDEN,
		NAME,
		NAME_AND_HEALTH
	}
}

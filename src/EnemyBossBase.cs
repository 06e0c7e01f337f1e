/*
 * Gives every boss the behaviour shared by boss fights: it always acts offscreen, cannot
 * resurrect, flee, take knockback or be tinted, and has no attack magnitude. The first aggro,
 * including one set off by damage, points the camera at the boss, clears queued music, plays the
 * aggro clip and then the boss music, logs the sighting and registers the boss. Death runs in two
 * steps. _onDeath drops the camera focus, then _doDeath handles music, the screenshot flags, kill
 * flags and achievements, an endless-mode drop roll, and the death clip. The exit is enabled only
 * once that clip ends, or at once if no clip plays. Subclasses change the sounds, camera and
 * registration through the virtual hooks.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyBossBase : EnemyBase
{
    public virtual bool doBossDeathAnimation { get { return true; } }

    /// <summary>
    /// Counts down once per special death frame; when it reaches zero one burst of particles fires
    /// and the timer is reset to _deathParticleTimerMax.
    /// </summary>
    protected float _deathParticleTimer;
    protected float _deathParticleTimerMax;

    public EnemyBossBase(float pX, float pY) : base(pX, pY)
    {
        // The flags below are set before refreshModsAttack, because that virtual call already runs
        // a subclass override while the subclass constructor body has not run yet.
        _activeOffscreen = true;

        _deathParticleTimer = 0f;
        _deathParticleTimerMax = .10f;

        _specialDeathDuration = 3.2f;
        _doDropAfterSpecialDeath = true;

        // This is a virtual call, so in an EnemyBossTemplate the override that sets bulletsPerShot
        // runs here, during the base constructor.
        refreshModsAttack();
    }

    /// <summary>
    /// A value of -1 is the marker for no tether; EnemyBossTemplate overrides it with 100.
    /// </summary>
    protected override float _tetherRange { get { return -1; } }
    protected override bool _allowRes() { return false; }
    protected override bool _allowFlee() { return false; }
    protected override bool _allowKnockback() { return false; }
    protected override bool _allowTinting { get { return false; } }
    protected override bool _isBoss() { return true; }

    protected virtual bool _doBossAggroSound { get { return true; } }
    protected virtual bool _doBossAggroMusic { get { return true; } }

    public override bool doBossIntroAnimation { get { return true; } }

    protected override float _desecrationHealthMultiplier { get { return 65f; } }

    protected virtual bool _useBossCamera { get { return true; } }

    protected virtual SOUND _bossAggroSound() { return SOUND.NONE; }
    protected virtual SOUND _bossAggroMusic() { return SOUND.deathstate_music_boss; }
    protected virtual SOUND _bossDeathSound() { return SOUND.NONE; }
    protected virtual SOUND _postDeathMusic() { return SOUND.NONE; }

    protected virtual bool _registerAsBoss { get { return true; } }

    protected virtual bool _allowFadeMusicOnDeath { get { return true; } }

    protected override DROP_TABLE _dropTable() { return ConstantsLevel.instance.getWorldDef(ConstantsPlayer.instance.gameData.currentWorld).defaultBossDropTable(); }

    /// <summary>
    /// The boss setup runs only while _flagAggro is unset. base._onAggro runs either way.
    /// </summary>
    protected override void _onAggro()
    {
        if (!_flagAggro)
        {
            if (_useBossCamera)
            {
                ConstantsEvent.instance.setCameraSecondaryFocus(this);
            }
            
            // The music queue is cleared before any new music starts, so music queued earlier
            // cannot play over the boss music.
            SolterexCloud.instance.sound.clearMusicQueue();

            if (_doBossAggroSound)
            {
                // Music fades over 0.5 s under the aggro clip. The boss music starts from
                // _aggroSoundOver when the clip completes, or at once if playClip returns null.
                SolterexCloud.instance.sound.fadeOutMusic(.5f);
                WMSoundClip ac = SolterexCloud.instance.sound.playClip(_bossAggroSound(), 1, true, false, false, 1);
                if (ac != null)
                {
                    ac.onComplete(_aggroSoundOver);
                }
                else
                {
                    _aggroSoundOver();
                }
            }
            else
            {
                _aggroSoundOver();
            }

            Analytics.instance.logEvent(ANALYTICS_CATEGORY.GAMEPLAY, ANALYTICS_ACTION.SeeBoss, enemyType().ToString());

            if (_registerAsBoss)
            {
                ConstantsEvent.instance.registerBoss(this, true, _bossZoomOffset());
            }
        }

        base._onAggro();
    }

    protected virtual float _bossZoomOffset() { return 32; }

    /// <summary>
    /// Called on its own or as a clip-completion callback, so it takes and ignores params.
    /// </summary>
    protected virtual void _aggroSoundOver(params object[] pParams)
    {
        if(_doBossAggroMusic)
        {
            SolterexCloud.instance.sound.playMusic(_bossAggroMusic());
        }
    }

    /// <summary>
    /// The exit is enabled only here, after the boss death clip finishes or right away when no clip
    /// instance came back.
    /// </summary>
    protected virtual void _deathSoundOver(params object[] pParams)
    {
        ConstantsEvent.instance.exitEnable();
    }

    ////

    public override OverlayParams zoomParams()
    {
        return new OverlayParams(
            pVignetteSmoothness: -999, pZoomPower: -999, pZoomSpeed: 2,
            pZoomOut: -999, pZoom: -999, pCameraShake: -999, pRedShiftPower: -999,
            pSinkPeriod: 3
        );
    }

    public virtual OverlayParams deathZoomParams()
    {
        return new OverlayParams(
            -999, -999, 3, -999, -999, -999, -999, 100, -999, -999,
            -999, -999, -999, -999, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999, -999, -999, -999,
            PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, 2, -999, string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE,
            PARAM_BOOL.IGNORE, -999, -999, -999, -999, -999, -999, -999, -999, -999,
            -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, OVERLAY_TYPE.NONE, -999, -999, -999
        );
    }

    /// <summary>
    /// Any damage while not yet aggroed starts the full boss aggro sequence, so a boss hit from out
    /// of range still sets up the camera and music.
    /// </summary>
    protected override void _onDamage(float pAmt = 0)
    {
        if (!_flagAggro)
        {
            _onAggro();
        }
    }

    /// <summary>
    /// The secondary camera focus is cleared by event before base death handling, matching the
    /// focus set in _onAggro.
    /// </summary>
    protected override void _onDeath()
    {
        if (_useBossCamera)
        {
            SolterexCloud.instance.dispatcher.dispatchEvent(new WMEvent(EVENT.CLEAR_CAMERA_SECONDARY_FOCUS));
        }
        base._onDeath();
    }

    protected override void _doDeath(float pAngle = float.PositiveInfinity)
    {
        // Post-death music is queued before the current track fades over 1 s.
        if (_postDeathMusic() != SOUND.NONE)
        {
            SolterexCloud.instance.sound.queueMusic(_postDeathMusic());
        }

        if (_allowFadeMusicOnDeath)
        {
            SolterexCloud.instance.sound.fadeOutMusic(1f);
        }

        // Both screenshot flags are set, so a screenshot is allowed and asked for on the next
        // frame.
        SolterexCloud.instance.setBool(CLOUD.BOOL_ALLOW_SCREENSHOT, true);
        SolterexCloud.instance.setBool(CLOUD.BOOL_TAKE_SCREENSHOT_NEXT_FRAME, true);

        Analytics.instance.logEvent(ANALYTICS_CATEGORY.GAMEPLAY, ANALYTICS_ACTION.KillBoss, enemyType().ToString());

        // The kill flags are stored before testAchievementList so the test already sees them. The
        // one-health flag needs player HP in (0, 2]; for example, HP 2 sets it, while HP 2.5 or 0
        // does not.
        if (_player.hasBuff(BUFF.SPEED))
        {
            ConstantsPlayer.instance.gameData.setFlag(FLAG.KILL_BOSS_HOT_BLOOD, 1);
        }
        if (_player.hasBuff(BUFF.ZOOM_IN))
        {
            ConstantsPlayer.instance.gameData.setFlag(FLAG.KILL_BOSS_INTROSPECTIVE, 1);
        }
        if (SolterexCloud.instance.getFloat(CLOUD.FLOAT_GAME_PLAYER_HP) <= 2f && SolterexCloud.instance.getFloat(CLOUD.FLOAT_GAME_PLAYER_HP) > 0f)
        {
            ConstantsPlayer.instance.gameData.setFlag(FLAG.KILL_BOSS_ONE_HEALTH, 1);
        }
        AchievementManager.instance.testAchievementList(new ACHIEVEMENT[]
        {
                ACHIEVEMENT.POTION_HOT_BLOOD,
                ACHIEVEMENT.POTION_INTROSPECTION,
                ACHIEVEMENT.KILL_BOSS_AT_ONE_HEALTH
        });

        ConstantsEvent.instance.bossDie(this);

        //Endless drop chance
        if (ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.ENDLESS_ACTIVE) > 0
            && SolterexCloud.instance.random.getRandomFloat(0f, 30f) <= 10f)
        {
            List<DropResult> drops = ConstantsEvent.instance.spawnDrop(_pos.x, _pos.y, DROP_TABLE.ENDLESS_BOSS, _uniqueIndex);
            if (drops != null)
            {
                foreach (DropResult drop in drops)
                {
                    if (drop.type == DROP_RESULT_TYPE.ITEM)
                    {
                        _checkEndlessUnlock((ITEM)drop.itemId);
                    }
                }
            }
            drops = null;
        }

        // The death clip plays at volume 1. Its completion leads on to _deathSoundOver.
        WMSoundClip wmsc = SolterexCloud.instance.sound.playClip(_bossDeathSound(), 1f, true, false, false, 1f);
        if (wmsc != null)
        {
            wmsc.onComplete(_deathSoundOver);
        }
        else
        {
            _deathSoundOver();
        }
        wmsc = null;

        base._doDeath(pAngle);
    }

    /// <summary>
    /// Sets the matching save progress to 1 for each character gut item; any other item leaves
    /// progress unchanged.
    /// </summary>
    private void _checkEndlessUnlock(ITEM pItem)
    {
        switch (pItem)
        {
            case ITEM.ORGAN_GUTS_CHAR_EYE_1:
                ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.ITEM_GUT_CHAR_EYE_1, 1);
                break;
            case ITEM.ORGAN_GUTS_CHAR_SCAR_1:
                ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.ITEM_GUT_CHAR_SCAR_1, 1);
                break;
            case ITEM.ORGAN_GUTS_CHAR_PRIEST_1:
                ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.ITEM_GUT_CHAR_PRIEST_1, 1);
                break;
            case ITEM.ORGAN_GUTS_CHAR_SEEKER_1:
                ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.ITEM_GUT_CHAR_SEEKER_1, 1);
                break;
            case ITEM.ORGAN_GUTS_CHAR_BRAWLER_1:
                ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.ITEM_GUT_CHAR_BRAWLER_1, 1);
                break;
            case ITEM.ORGAN_GUTS_CHAR_EMBALMER_1:
                ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.ITEM_GUT_CHAR_EMBALMER_1, 1);
                break;
            case ITEM.ORGAN_GUTS_CHAR_STARCREEP_1:
                ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.ITEM_GUT_CHAR_STARCREEP_1, 1);
                break;
            case ITEM.ORGAN_GUTS_CHAR_SCIENTIST_1:
                ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.ITEM_GUT_CHAR_SCIENTIST_1, 1);
                break;
            case ITEM.ORGAN_GUTS_CHAR_SKELETON_KING_1:
                ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.ITEM_GUT_CHAR_SKELETON_KING_1, 1);
                break;
        }
    }

    /// <summary>
    /// Runs only while the boss is visible. It spawns getRandomInt(3, 8) blood splats, plus 1–3
    /// flying blood particles aimed at pAngle when an angle was given (the PositiveInfinity default
    /// means none).
    /// </summary>
    protected override void _doDeathEffect(float pAngle = float.PositiveInfinity)
    {
        if (isVisible)
        {
            int pNum = SolterexCloud.instance.random.getRandomInt(3, 8);
            ConstantsEvent.instance.spawnParticle(targetPoint, PARTICLE_TYPE.BLOOD_SPLAT, float.NegativeInfinity, pNum, 0, 0, 0, 6, 0);
            if (!float.IsPositiveInfinity(pAngle))
            {
                ConstantsEvent.instance.spawnParticle(targetPoint, PARTICLE_TYPE.BLOOD_FLY, pAngle, SolterexCloud.instance.random.getRandomInt(1, 3), 0, 0, 0, 6, 0);
            }
        }
    }

    /// <summary>
    /// Each time the timer runs out, three particles spawn at random x offsets of ±25: a splat and
    /// a flying blood particle at offsetY ±25, and a small explosion 0–35 above offsetY. An
    /// explosion sound plays at 0.25. The timer starts at 0, so the first burst comes on the first
    /// tick.
    /// </summary>
    protected override void _doSpecialDeathAnimation(float dt)
    {
        _deathParticleTimer -= dt;
        if (_deathParticleTimer <= 0)
        {
            _deathParticleTimer = _deathParticleTimerMax;
            float offY = offsetY + SolterexCloud.instance.random.getRandomFloat(-25, 25);
            ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_SPLAT, float.NegativeInfinity, 1, 0, 0, SolterexCloud.instance.random.getRandomFloat(-25, 25), offY, 0);
            offY = offsetY + SolterexCloud.instance.random.getRandomFloat(-25, 25);
            ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_FLY, float.NegativeInfinity, 1, 0, 0, SolterexCloud.instance.random.getRandomFloat(-25, 25), offY, 0);
            offY = offsetY + SolterexCloud.instance.random.getRandomFloat(-35, 0);
            ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.EXPLOSION_SMALL_GENERIC, float.NegativeInfinity, 1, 0, 0, SolterexCloud.instance.random.getRandomFloat(-25, 25), offY, 0);
            SolterexCloud.instance.sound.playClip(SOUND.DS_SFX_WeaponSmallExplosion, .25f);
        }
    }

    public override void refreshModsAttack()
    {
        base.refreshModsAttack();
        // Zeroed after the base refresh so that bosses keep no attack magnitude from the shared
        // mods.
        _modsAttack.magnitude = 0;
    }
}

/*
 * Drives a small ranged enemy through IDLE, FOLLOW and ATTACK states from _updateEnemy, with
 * _setState applying each state's entry effects once per change. In IDLE it drifts to random
 * nearby points after randomized waits. It starts following when the player is within 200 units
 * and in line of sight, and gives up beyond 250. Inside attack range it stands still and fires
 * rings of four bullets. _attackTime is counted down by the update loop and read by _runAttack,
 * which fires once it is negative.
 */
using UnityEngine;

/// <summary>
/// _doAttack, _ATTACK_RANGE and _asset are virtual, so a subclass can turn off attacking, change
/// the range or swap the art without touching the state logic.
/// </summary>
public class EnemyW1MindFlayer : EnemyBase {
    protected enum FLAYER_STATE { IDLE, FOLLOW, ATTACK, DEAD};
    private const float _LOSE_INTEREST_RANGE = 250;
    private const float _INTEREST_RANGE = 200;
    private const float _ATTACK_RESET = 0.4f;
    private const int _NUM_BULLETS = 4;
    private const float _MOVE_RANGE = 100f;
    private const float _MOVE_SPEED_BASE = 50f;
    private WMPoint _moveTarget;
    
    // member vars
    protected FLAYER_STATE _state;
    private float _attackTime, _moveWait;
    private int _attackCount, _doubleCount;

    public EnemyW1MindFlayer(float pX, float pY) : base(pX, pY){
        _pickRandomFacing();
        _attackCount = 0;
        _doubleCount = 0;
        _moveWait = _getMoveWait();
        _moveTarget = _pos.copy();
        // -1 means ready: the first _runAttack call fires at once.
        _attackTime = -1;
        // _state defaults to IDLE, so this returns at the equality check; _moveWait was already
        // set above.
        _setState(FLAYER_STATE.IDLE);
    }

    public override ENEMY_TYPE enemyType(){
        return ENEMY_TYPE.ENEMY_W1_MIND_FLAYER;
    }

    public override BestiaryData bestiaryData(){
        return new BestiaryData(enemyType(), ANIM.Bestiary_w1_mindflayer, 1, 100, true);
    }

    public override void dispose() {
        _moveTarget = null;
        base.dispose();
    }

    public virtual bool _doAttack{
        get{
            return true;
        }
    }

    protected virtual float _ATTACK_RANGE{
        get{
            // 82 units, or 110 when desecration is above 0.
            return ConstantsPlayer.instance.gameData.desecration > 0 ? 110 : 82;
        }
    }

    protected virtual ASSET _asset{
        get{
            return ASSET.EnemyWorld1MindFlayer;
        }
    }

    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite){
        base._buildAsset(_asset, pId, SPRITE.NONE);
    }

    private float _getMoveWait(){
        // Three seconds plus three times random(), e.g. 4.5 s when random() returns 0.5.
        return 3f + SolterexCloud.instance.random.random() * 3f;
    }

    private void _setState(FLAYER_STATE pState){
        if(_state == pState){
            return;
        }

        switch(pState){
            case FLAYER_STATE.IDLE:
                _onDeaggro();
                _activeOffscreen = false;
                _targetable = true;
                animate("idle");
                _moveWait = _getMoveWait();
                _velocity.to(0, 0, 0);
                break;
            case FLAYER_STATE.FOLLOW:
                _onAggro();
                _activeOffscreen = true;
                animate("idle");
                break;
            case FLAYER_STATE.DEAD:
                _onDeaggro();
                _targetable = false;
                animate("dead");
                break;
            case FLAYER_STATE.ATTACK:
                animate("idle");
                _velocity.to(0, 0, 0);
                break;
        }
        _state = pState;
    }

    protected override int _collisionWidth(){
        return 12;
    }

    protected override float _getInitialHealth(){
        return 20 + (ConstantsPlayer.instance.gameData.desecration > 0 ? 10 : 0);
    }

    protected override float _desecrationHealthMultiplier {
        get{
            return 0;
        }
    }

    protected override void _updateEnemy(float dt){
        base._updateEnemy(dt);
        // The timer stops at its first negative value and stays there, so _runAttack fires at once
        // whenever ATTACK is next entered.
        if(_attackTime >= 0){
            _attackTime -= dt;
        }

        switch(_state){
            case FLAYER_STATE.IDLE:
                // Following starts within 200 units with line of sight but only stops beyond 250,
                // so a player standing near one distance does not flip the state every frame.
                if(_quickIsPlayerInRange(_INTEREST_RANGE) && _checkTiledLineOfSight(_pos.x, _pos.y, _player.pos, 0, 0)){
                    _setState(FLAYER_STATE.FOLLOW);
                }
                else{
                    _moveWait -= dt;
                    if(_moveWait < 0){
                        // Each axis moves 50 to 100 units times a sign from getRandomInt(-1, 1);
                        // if that returns 0, the axis keeps its value.
                        _moveTarget.to(_pos.x + SolterexCloud.instance.random.getRandomFloat(50f, _MOVE_RANGE) * SolterexCloud.instance.random.getRandomInt(-1, 1),
                            _pos.y + SolterexCloud.instance.random.getRandomFloat(50f, _MOVE_RANGE) * SolterexCloud.instance.random.getRandomInt(-1, 1), 0);
                        _moveWait = _getMoveWait();
                    }
                    _dumbTrackPoint(dt, _moveTarget, _MOVE_SPEED_BASE, 0);
                }
                break;
            case FLAYER_STATE.ATTACK:
                _runAttack(dt);
                if(!_quickIsPlayerInRange(_ATTACK_RANGE)){
                    _setState(FLAYER_STATE.FOLLOW);
                }
                _facePlayer = true;
                break;
            case FLAYER_STATE.FOLLOW:
                float _dist = _quickGetPlayerRange();
                // CLOSE!
                if(_dist <= _ATTACK_RANGE){
                    if(_doAttack){
                        _setState(FLAYER_STATE.ATTACK);
                    }
                    else{
                        // With attacking turned off, it creeps toward the player at speed 10
                        // instead.
                        _dumbTrackPlayer(dt, 10, 0);
                        _facePlayer = true;
                    }
                }
                // FAR!
                else if(_dist > _LOSE_INTEREST_RANGE){
                    _setState(FLAYER_STATE.IDLE);
                }
                else{
                    _dumbTrackPlayer(dt, _MOVE_SPEED_BASE, 0);
                    _facePlayer = true;
                }
                break;
        }
    }

    /// <summary>
    /// Fires bursts of six volleys of four bullets 0.15 s apart, then waits 0.4 s. _doubleCount
    /// counts volleys within a burst, and _attackCount alternates between 0 and 1 across bursts,
    /// with odd bursts rotated by half a step. The loop adds the step before firing, so at
    /// desecration 0 even bursts aim at 90, 180, 270 and 360 degrees, and odd bursts at 135, 225,
    /// 315 and 405.
    /// </summary>
    private void _runAttack(float dt){
        if(_attackTime < 0){
            _attackTime = _ATTACK_RESET;
            float _angle = ConstantsPlayer.instance.gameData.desecration > 0 ? _calcPlayerAngle() : 0f;
            float _incr = 360 / _NUM_BULLETS;
            if(_attackCount % 2 == 1){
                _angle += _incr / 2;
            }
            else{
                _attackCount = 0;
            }
            if(_doubleCount < 5){
                _attackTime = 0.15f;
                _doubleCount ++;
            }
            else{
                _doubleCount = 0;
                _attackCount ++;
            }
            for(int i = 0; i < _NUM_BULLETS; i ++){
                _angle += _incr;
                _fireBulletAngle(ConstantsBullet.enemyGreenPulse, _angle, -7 * scaleX, -9, TARGET_TYPE.PLAYER, 1f);
            }
        }
    }

    protected override void _onFlee(){
        _setState(FLAYER_STATE.IDLE);
        base._onFlee();
    }

    protected override void _onDeath(){
        // Switches to DEAD, which clears _targetable, before the base death handling runs.
        _setState(FLAYER_STATE.DEAD);
        base._onDeath();
    }

    protected override void _onRes(){
        _setState(FLAYER_STATE.IDLE);
        base._onRes();
    }

    protected override void _onAnimationEvent(){
        switch(_state){
            case FLAYER_STATE.DEAD:
                break;
        }
    }
}

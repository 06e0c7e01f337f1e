/// <summary>
/// Runs a boss that waits until it is visible and then, while aggroed, calls _runAttack each frame.
/// _runAttack times the spiral bullet volleys and cycles between an idle walk (NONE) and two summon
/// attacks: a stream of kamikaze skeletons spawned one per cooldown, or a ring of skeletons placed
/// where telegraph particles appeared earlier. _attackCooldown is shared by the idle wait and the
/// summon spacing, and _setBossAttack sets it for each mode. A weighted random roll picks the next
/// attack, but _limitRepeatStreamsCounter forces a ring after enough streams. Falling below half
/// health switches to PHASE_2, whose accessors give more summons and bullets and shorter delays.
/// </summary>
public class EnemyW1BossLich : EnemyBossBase {
    #region private variables
    // enums
    private enum BOSS_ATTACK { NONE, SUMMON_STREAM, SUMMON_CIRCLE };
    private enum BOSS_NECRO_STATE { WAIT, AGGRO, DEAD };
    private enum BOSS_PHASE { PHASE_1, PHASE_2 };
    private const float _AGGRO_RANGE = 190f;
    private const int _BURST_NUM_ANGLES = 12;
    private const int _CIRCLE_NUM_BULLETS = 10;
    private const float _RES_DISTANCE = 150f;
    /// <summary>
    /// Key of the weighted random table registered in the constructor and read in _runAttack to
    /// pick the next attack.
    /// </summary>
    private const string _ATTACK_WEIGHT = "boss1lichweight";
    private const float _MOVEMENT_SPEED = 35f;

    // member vars
    private BOSS_PHASE _phase;
    private BOSS_ATTACK _attack;
    private BOSS_NECRO_STATE _state;
    private float _attackCooldown;
    /// <summary>
    /// _attackCount is the number of summons left in the current attack; _limitRepeatStreamsCounter
    /// counts streams since the last ring and forces a ring once it reaches 2 (3 when desecration
    /// is above 1).
    /// </summary>
    private int _attackCount, _limitRepeatStreamsCounter;
    /// <summary>
    /// _spiralBulletTime counts down to the next spiral volley; _spiralBulletIndex counts volleys
    /// since the last long pause, and its even values shift the volley by half a step.
    /// </summary>
    private float _spiralBulletTime, _spiralBulletIndex;
    /// <summary>
    /// Set on entering phase 2 and cleared by _spawnSkeletonCircle, so at most the first ring after
    /// the switch can contain an elite.
    /// </summary>
    private bool _flagNextSkeletonCircleIncludeElite;
    /// <summary>
    /// Scratch points overwritten by each _findTargetPoint call.
    /// </summary>
    private WMPoint _testPoint1, _testPoint2;
    #endregion

    #region constructors
    public EnemyW1BossLich(float pX, float pY) : base(pX, pY){
        _pickRandomFacing();
        _animator.speed = 1;
        // _phase still holds its default PHASE_1 here, so this reads the phase 1 wait, e.g. 3 s at
        // desecration 0.
        _attackCooldown =  _ATTACK_WAIT;
        // _state already holds its default WAIT, so _setState returns at its equality check and
        // none of the WAIT setup runs here.
        _setState(BOSS_NECRO_STATE.WAIT);
        _activeOffscreen = true;
        _flagNextSkeletonCircleIncludeElite = false;
        _phase = BOSS_PHASE.PHASE_1;
        _limitRepeatStreamsCounter = 0;
        _spiralBulletIndex = 0f;
        _spiralBulletTime = _SPIRAL_BULLET_DELAY;
        _testPoint1 = new WMPoint(0, 0, 0);
        _testPoint2 = new WMPoint(0, 0, 0);
        // Registers SUMMON_STREAM and SUMMON_CIRCLE under _ATTACK_WEIGHT with weights 5 and 1.
        SolterexCloud.instance.random.startWeight(_ATTACK_WEIGHT);
        SolterexCloud.instance.random.addWeight(BOSS_ATTACK.SUMMON_STREAM, 5d, _ATTACK_WEIGHT);
        SolterexCloud.instance.random.addWeight(BOSS_ATTACK.SUMMON_CIRCLE, 1d, _ATTACK_WEIGHT);
    }

    public override void dispose() {
        base.dispose();
        _testPoint1 = null;
        _testPoint2 = null;
    }
    #endregion

    #region overrides
    public override ENEMY_TYPE enemyType(){
        return ENEMY_TYPE.ENEMY_W1_BOSS_LICH;
    }

    public override BestiaryData bestiaryData(){
        bool _boss = _isBoss();
        return new BestiaryData(enemyType(), ANIM.Bestiary_w1_boss_lich, 1, 20, false, false, 2f, _boss);
    }

    protected override float _tetherRange {
        get{
            return -1;
        }
    }

    public override string textTitle() {
        return "boss_title_w1lich";
    }
    
    public override string textDesc() {
        return "boss_desc_w1lich";
    }

    protected override SOUND _bossAggroSound() {
        return SOUND.deathstate_VO_boss_lich_laugh;
    }

    protected override SOUND _bossDeathSound() {
        return SOUND.deathstate_VO_boss_lich_death;
    }

    protected override DROP_TABLE _dropTable(){
        return ConstantsLevel.instance.getWorldDef(ConstantsPlayer.instance.gameData.currentWorld).defaultBossDropTable();
    }

    protected override void _doDeathEffect(float pAngle = float.PositiveInfinity){
        _doRoar();
        ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_SPLAT, float.NegativeInfinity, 15, 0f, 0f, 0f, -16f, 0f);
        ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_FLY, float.NegativeInfinity, 6, 0f, 0f, 0f, -16f, 0f);
        ConstantsEvent.instance.screenShake(90f, 2f, 10f, 50f, true);
    }

    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite){
        base._buildAsset(ASSET.EnemyW1BossLich, pId, SPRITE.NONE);
    }

    private void _doRoar(){
    }
    #endregion

    #region accessors
    /// <summary>
    /// Spacing between summons once an attack is running; both phases use the same formula, e.g.
    /// 0.25 s at desecration 0 and 0.05 s at 1.
    /// </summary>
    private float _ATTACK_COOLDOWN{
        get{
            switch(_phase){
                case BOSS_PHASE.PHASE_2:
                    return 0.25f - ConstantsPlayer.instance.gameData.desecration * 0.20f;
                default:
                    return 0.25f - ConstantsPlayer.instance.gameData.desecration * 0.20f;
            }
        }
    }

    /// <summary>
    /// Idle time in NONE before the next attack is chosen: phase 1 gives 3 s at desecration 0 and
    /// 2.5 s at 1, phase 2 gives 2.7 s and 2.25 s.
    /// </summary>
    private float _ATTACK_WAIT{
        get{
            switch(_phase){
                case BOSS_PHASE.PHASE_2:
                    return 2.7f - ConstantsPlayer.instance.gameData.desecration * (0.45f);
                default:
                    return 3f - ConstantsPlayer.instance.gameData.desecration * (0.5f);
            }
        }
    }

    /// <summary>
    /// Number of kamikaze skeletons per stream. Phase 2 uses ten.
    /// </summary>
    private int _TARGET_NUM_SUMMONS{
        get{
            switch(_phase){
                case BOSS_PHASE.PHASE_2:
                    return 10;
                default:
                    return 6;
            }
        }
    }

    /// <summary>
    /// Skeletons in the outer ring; 360 divided by this is the integer rotation step, 45 degrees
    /// for 8 and 30 for 12.
    /// </summary>
    private int _CIRCLE_SUMMON_COUNT{
        get{
            switch(_phase){
                case BOSS_PHASE.PHASE_2:
                    return 12;
                default:
                    return 8;
            }
        }
    }

    /// <summary>
    /// Gap between spiral volleys, e.g. 0.7 s in phase 1 at desecration 0; the long pause after a
    /// run is 6.2 times this, 4.34 s.
    /// </summary>
    private float _SPIRAL_BULLET_DELAY{
        get{
            switch(_phase){
                case BOSS_PHASE.PHASE_2:
                    return 0.58f - ConstantsPlayer.instance.gameData.desecration * 0.04f;
                default:
                    return 0.7f - ConstantsPlayer.instance.gameData.desecration * 0.05f;;
            }
        }
    }

    /// <summary>
    /// _runAttack fires at indices 0 through this value before pausing, so phase 1 fires four
    /// volleys per run and phase 2 five.
    /// </summary>
    private float _SPIRAL_BULLET_MAX_BEFORE_BREAK{
        get{
            switch(_phase){
                case BOSS_PHASE.PHASE_2:
                    return 4f;
                default:
                    return 3f;
            }
        }
    }

    /// <summary>
    /// Bullets per spiral volley: phase 1 fires 4, or 7 when desecration is above 1; phase 2 fires
    /// 6 plus desecration, e.g. 7 at desecration 1.
    /// </summary>
    private float _SPIRAL_BULLET_COUNT{
        get{
            switch(_phase){
                case BOSS_PHASE.PHASE_2:
                    return 6 + ConstantsPlayer.instance.gameData.desecration;
                default:
                    return 4 + (ConstantsPlayer.instance.gameData.desecration > 1 ? 3 : 0);
            }
        }
    }
    #endregion

    #region private methods
    /// <summary>
    /// Starts an attack mode. The cooldown is first set to -1, so unless the mode overrides it the
    /// next _runAttack tick acts at once; SUMMON_STREAM keeps -1, so its first skeleton appears on
    /// the next frame.
    /// </summary>
    private void _setBossAttack(BOSS_ATTACK pMode){
        _attack = pMode;
        _attackCooldown = -1;
        switch(pMode){
            case BOSS_ATTACK.NONE:
                animate("walk");
                _attackCooldown = _ATTACK_WAIT;
                break;
            case BOSS_ATTACK.SUMMON_STREAM:
                animate("attack1");
                _limitRepeatStreamsCounter ++;
                // Because _runAttack checks the count with a post-decrement, this gives exactly
                // this many kamikaze summons, e.g. 6 in phase 1.
                _attackCount = _TARGET_NUM_SUMMONS;
                break;
            case BOSS_ATTACK.SUMMON_CIRCLE:
                animate("attack3");
                // Delay between the telegraph particles and the ring spawning: 1.75 s at
                // desecration 0, 1.45 s at 1.
                _attackCooldown = 1.75f - ConstantsPlayer.instance.gameData.desecration * (0.3f);
                _spawnSkeletonCircleTelegraphs();
                _limitRepeatStreamsCounter = 0;
                // One pass through _runAttack spawns the ring and then returns to NONE.
                _attackCount = 1;
                break;

        }
    }

    /// <summary>
    /// Entry effects run only on an actual change; a call with the current state does nothing.
    /// </summary>
    private void _setState(BOSS_NECRO_STATE pState){
        if(_state == pState){
            return;
        }

        switch(pState){
            case BOSS_NECRO_STATE.WAIT:
                _onDeaggro();
                animate("walk");
                _velocity.to(0, 0, 0);
                break;
            case BOSS_NECRO_STATE.AGGRO:
                // Starting the counter at 5 makes the first attack choice after aggro a forced
                // SUMMON_CIRCLE.
                _limitRepeatStreamsCounter = 5;
                _onAggro();
                _attackCooldown = 5f;
                // Doubles the first spiral delay, so the opening volley comes later than the
                // regular rhythm.
                _spiralBulletTime = _SPIRAL_BULLET_DELAY * 2;
                break;
            case BOSS_NECRO_STATE.DEAD:
                _onDeaggro();
                _targetable = false;
                animate("dead");
                break;
        }
        _state = pState;
    }

    /// <summary>
    /// Called from _updateEnemy when phase 1 health drops below half. Every phase-dependent
    /// accessor reads _phase, so their values change from their next read.
    /// </summary>
    private void _setBossPhase(BOSS_PHASE pPhase){
        _phase = pPhase;

        switch(_phase){
            case BOSS_PHASE.PHASE_1:
                // Normal behaviour, do nothing.
                break;
            case BOSS_PHASE.PHASE_2:
                _doRoar();
                ConstantsEvent.instance.screenShake(0f, 1f, 10f, 50f, true);
                _workPoint.to(_RES_DISTANCE + 10, 0, 0);
                _limitRepeatStreamsCounter = 90;
                // Brings the next _runAttack action forward to 0.1 s, whatever attack is in
                // progress.
                _attackCooldown = 0.1f;
                _flagNextSkeletonCircleIncludeElite = true;
                // The stream counter ends at 0, so up to two streams (three above desecration 1)
                // can be rolled before a ring is forced again.
                _limitRepeatStreamsCounter = 0;
                break;
        }
    }
    #endregion

    #region protected methods
    protected override int _collisionWidth(){
        return 42;
    }

    protected override float _getInitialHealth(){
        // 390 health, or 570 when desecration is above 0.
        return 390 + (ConstantsPlayer.instance.gameData.desecration > 0 ? 180 : 0);
    }

    protected override bool _allowRes(){
        return false;
    }

    protected override bool _allowFlee(){
        return false;
    }

    protected override void _updateEnemy(float dt){
        base._updateEnemy(dt);

        switch(_phase){
            case BOSS_PHASE.PHASE_1:
                // This is only checked while in PHASE_1, so the switch happens once; e.g. with a
                // _baseHealth of 390 it happens below 195.
                if(_health < _baseHealth * 0.5f){
                    _setBossPhase(BOSS_PHASE.PHASE_2);
                }
                break;
            case BOSS_PHASE.PHASE_2:
                break;
        }

        switch(_state){
            case BOSS_NECRO_STATE.WAIT:
            // Aggro starts on the first frame the boss is visible.
            if(_isVisible()){
                _doRoar();
                ConstantsEvent.instance.screenShake(90f, 2f, 10f, 50f, true);
                _setState(BOSS_NECRO_STATE.AGGRO);
                animate("attack2");
                // This must follow _setState, which sets the cooldown to 5 s. _attack is still
                // NONE, so 0.4 s after aggro _runAttack makes its forced ring pick.
                _attackCooldown = 0.4f;
            }
            break;
        
            case BOSS_NECRO_STATE.AGGRO:
            // Timers and summons run before movement, so a mode change made here already decides
            // whether the boss moves this frame.
            _runAttack(dt);
                switch(_attack){
                    case BOSS_ATTACK.NONE:
                    // face the player, tend toward the player
                        if(_quickIsPlayerInRange(112f)){
                            _findTargetPoint(dt, _MOVEMENT_SPEED);
                        }
                        else{
                            _dumbTrackPlayer(dt, _MOVEMENT_SPEED, 0);
                        }
                        _facePlayer = true;
                        break;
                    default:
                    // standing still during attack commitment frames
                        _velocity.to(0, 0, 0);
                        break;
                }
            break;
        }
    }

    /// <summary>
    /// Chooses between two alignment points and walks toward the nearer one by Manhattan distance:
    /// one keeps the boss's x at the player's y + 32, the other keeps the boss's y at the player's
    /// x + 12 × scaleX. With the boss at (0,0), the player at (50,100) and scaleX 1, the distances
    /// are 132 and 62, so it heads for (62,0).
    /// </summary>
    private void _findTargetPoint(float dt, float pSpeed){
        _testPoint1.to(_pos.x, _player.pos.y + 32, 0);
        _testPoint2.to(_player.pos.x + 12 * scaleX, _pos.y, 0);
        if(WMMath.manhattanDistance(_testPoint1, _pos) < WMMath.manhattanDistance(_testPoint2, _pos)){
            _dumbTrackPoint(dt, _testPoint1, pSpeed, 0);
        }
        else{
            _dumbTrackPoint(dt, _testPoint2, pSpeed, 0);
        }
    }

    /// <summary>
    /// Places the skeleton 10 units from the boss along the angle returned by _calcPlayerAngleLead.
    /// </summary>
    private void _summonSkeletonKamikaze(){
        _workPoint.to(10,0,0);
        _workPoint.rotateTo(_calcPlayerAngleLead());
        _workPoint.addPoint(_pos);
        ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_W1_SKELETON_KAMIKAZE, _workPoint.x, _workPoint.y, PARTICLE_TYPE.WARP_GREEN_IN, false, false, new ParticleParams(float.NegativeInfinity, SolterexCloud.instance.random.getRandomInt(1, 3), 0f, 0, 0f, 0f));
    }

    private void _summonSkeletonBasic(float pX, float pY, bool tElite = false){
        ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_W1_SKELETON, pX, pY, PARTICLE_TYPE.WARP_GREEN_IN, tElite, tElite);
    }

    private void _spawnSkeletonCircle(){
        _workPoint.to(160, 0, 0);
        // With the elite flag set and desecration above 0, one random ring index becomes elite;
        // otherwise the value is count + 10, which no loop index reaches, so no elite spawns.
        int _eliteCount =_flagNextSkeletonCircleIncludeElite && ConstantsPlayer.instance.gameData.desecration > 0 ? SolterexCloud.instance.random.getRandomInt(0, _CIRCLE_SUMMON_COUNT - 1) : _CIRCLE_SUMMON_COUNT + 10;
        for(int i = 0; i < _CIRCLE_SUMMON_COUNT; i ++){
            _summonSkeletonBasic(_pos.x + _workPoint.x, _pos.y + _workPoint.y, i == _eliteCount ? true : false);
            _workPoint.rotate(360 / _CIRCLE_SUMMON_COUNT);
        }
        // blast zone
        if(ConstantsPlayer.instance.gameData.desecration > 0){
            // Inner ring of 4 skeletons at radius 93, spaced 90 degrees apart, added only when
            // desecration is above 0.
            _workPoint.to(93, 0, 0);
            for(int i = 0; i < 4; i ++){
                _summonSkeletonBasic(_pos.x + _workPoint.x, _pos.y + _workPoint.y, false);
                _workPoint.rotate(90);
            }
        }
        _flagNextSkeletonCircleIncludeElite = false;
    }

    /// <summary>
    /// Marks the same outer and inner ring positions that _spawnSkeletonCircle fills once the
    /// cooldown set in _setBossAttack runs out. The marks line up with the skeletons while the boss
    /// is held still during the attack.
    /// </summary>
    private void _spawnSkeletonCircleTelegraphs(){
        _workPoint.to(160, 0, 0);
        for(int i = 0; i < _CIRCLE_SUMMON_COUNT; i ++){
            ConstantsEvent.instance.spawnParticle(new WMPoint(_pos.x + _workPoint.x, _pos.y + _workPoint.y, 0), PARTICLE_TYPE.FIRE_GREEN_LOOP, float.NegativeInfinity, 1, 0f, 0f, 0f, 6f, 0f);
            _workPoint.rotate(360 / _CIRCLE_SUMMON_COUNT);
        }
        // blast zone
        if(ConstantsPlayer.instance.gameData.desecration > 0){
            _workPoint.to(93, 0, 0);
            for(int i = 0; i < 4; i ++){
                ConstantsEvent.instance.spawnParticle(new WMPoint(_pos.x + _workPoint.x, _pos.y + _workPoint.y, 0), PARTICLE_TYPE.FIRE_GREEN_LOOP, float.NegativeInfinity, 1, 0f, 0f, 0f, 6f, 0f);
                _workPoint.rotate(90);

            }
        }
    }

    /// <summary>
    /// Runs two independent timers each AGGRO frame: spiral volleys fire whatever the current
    /// attack is, and the attack cooldown moves the NONE, stream and ring cycle forward.
    /// </summary>
    private void _runAttack(float dt){
        // counting spiral bullets
        float _a = 360f, _aStart = ConstantsPlayer.instance.gameData.desecration >= 0 ? (_phase == BOSS_PHASE.PHASE_2 ? _calcPlayerAngle() : 0) : 0; 
        _spiralBulletTime -= dt;
        if(_spiralBulletTime <= 0){
            _a = 360f / _SPIRAL_BULLET_COUNT;
            // _aStart begins as the player's angle in phase 2 (when desecration is 0 or more),
            // otherwise 0. Even indices replace it with half a step so that volleys interleave:
            // phase 1 at desecration 0 fires 45, 135, 225, 315 and then 0, 90, 180, 270.
            if(_spiralBulletIndex % 2 == 0){
                _aStart = _a / 2;
            }
            for(int i = 0; i < _SPIRAL_BULLET_COUNT; i ++){
                _fireBulletAngle(ConstantsBullet.enemyGreenPulse, _aStart, -12 * scaleX, -36, TARGET_TYPE.PLAYER, 1f);
                _aStart += _a;
            }
            // interval
            if(_spiralBulletIndex >= _SPIRAL_BULLET_MAX_BEFORE_BREAK){
                _spiralBulletIndex = 0;
                _spiralBulletTime = _SPIRAL_BULLET_DELAY * 6.2f;
            }
            // in between
            else{
                _spiralBulletIndex ++;
                _spiralBulletTime = _SPIRAL_BULLET_DELAY;
            }
        }

        _attackCooldown -= dt;
        if(_attackCooldown < 0){
            // Reset before the switch; any _setBossAttack call below overwrites it for the new
            // mode.
            _attackCooldown = _ATTACK_COOLDOWN;
            switch(_attack){
                case BOSS_ATTACK.NONE:
                    // Forces a ring after 2 streams since the last ring, or 3 when desecration is
                    // above 1.
                    if(_limitRepeatStreamsCounter >= (ConstantsPlayer.instance.gameData.desecration > 1 ? 3 : 2)){
                        _setBossAttack(BOSS_ATTACK.SUMMON_CIRCLE);
                    }
                    else{
                        _setBossAttack(SolterexCloud.instance.random.getWeight<BOSS_ATTACK>(_ATTACK_WEIGHT));
                    }
                    // Returns so that choosing an attack does not also use up one of its summons.
                    return;
                case BOSS_ATTACK.SUMMON_STREAM:
                    _summonSkeletonKamikaze();
                    break;
                case BOSS_ATTACK.SUMMON_CIRCLE:
                    _spawnSkeletonCircle();
                    break;
            }
            // The old count is compared before it drops, so a count of 6 spawns six times before
            // returning to NONE with a fresh _ATTACK_WAIT.
            if(_attackCount -- <= 1){
                _setBossAttack(BOSS_ATTACK.NONE);
            }
        }
    }

    protected override void _onDeath(){
        // Switches to DEAD, which clears _targetable and plays the dead animation, before the base
        // handling runs.
        _setState(BOSS_NECRO_STATE.DEAD);
        base._onDeath();
    }

    protected override void _onAnimationEvent(){
        switch(_state){
            case BOSS_NECRO_STATE.DEAD:
                break;
        }
    }
    #endregion
}

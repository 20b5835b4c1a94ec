/*
 * Drives the rider and bike animation clips, plus the glider and death-rocket props and the grind
 * sparks, from a small state machine held in m_playerAnimationState. Event methods such as Jump,
 * Slide, ChangeLane, OpenGlider, StartDeathRocket and PlayDeathAnim start a clip and record a
 * matching state. CheckRightAnimationPlaying is given the current PlayerState and a ground flag.
 * It checks which clips are still running and, when one has ended, moves on to the follow-up clip:
 * running, the grind loop or the glider fly loop. It stores that PlayerState in
 * currentPlayerState, which PlayRun, JumpDrop and PlayPlayerAnimation then read, so they act on
 * whatever state the last check passed in. Most rider clips go through PlayPlayerAnimation, which
 * plays the same clip name on the rider and the bike and drops non-chopper clips during a
 * helicopter boost.
 */
using System;
using UnityEngine;

/// Handler for managing player animations.
public class PlayerAnimation
{
    /// <summary>
    /// Set by the first PlayRun so the "Start" clip plays only on the first run request; only the
    /// constructor sets it back to false.
    /// </summary>
    private bool playedStartRun;
    /// <summary>
    /// True once the grind start clip has been played for the current grind, so the GRINDING case
    /// knows whether to play the start clip or the loop; every non-grinding branch of
    /// CheckRightAnimationPlaying clears it, as does re-rolling a grind pair while airborne.
    /// </summary>
    private bool startedGrind;
    /// Possible animation states.
    public enum AnimationState
    {
        /// <summary>
        /// Logical states, not clip names: HIT_MOVING, for example, is also recorded for the banana
        /// and swim deaths in PlayDeathAnim.
        /// </summary>
        RUNNING = 0,
        RAMP_RUNNING,
        JUMPING,
        DOUBLE_JUMPING,
        FALLING,
        SLIDING,
        HIT_LARGE,
        HIT_MOVING,
        HIT_JUMP,
        HIT_DUCK,
        STUMBLE_LEFT,
        STUMBLE_RIGHT,
        HELMET_HIT,
        RAMP_JUMP,
        FLYING,
        HELICOPTER,
        HELICOPTER_START,
        RIDE_DEATH_ROCKET,
        /// <summary>
        /// Set only inside the Grinding branch of CheckRightAnimationPlaying.
        /// </summary>
        GRINDING
    };

    /// The current animation state.
    public AnimationState m_playerAnimationState;

    // Animation names.
    public const string RUN = "Ride";
    /// <summary>
    /// Each string is looked up by name in the Animation components, so it must match a clip on the
    /// rider and on the bike, or on the glider or rocket for their own clips.
    /// </summary>
    public const string RUN_START = "Start";
    /// <summary>
    /// RAMP_RUN and MEGA_RAMP_RIDE name the same clip.
    /// </summary>
    public const string RAMP_RUN = "MegaRampRide";
    public const string MOVE_LEFT = "MoveLeft";
    public const string MOVE_RIGHT = "MoveRight";
    public const string JUMP1 = "Jump";
    public const string JUMP2 = "Sumersault";
    public const string JUMP3 = "JumpSpin";
    public const string DOUBLE_JUMP = "Jetpack";
    public const string JUMP_DROP = "JumpDrop";
    public const string SLIDE = "DuckSlide";
    public const string HIT_LARGE = "HitLarge";
    public const string HIT_MOVING = "HitMoving";
    public const string HIT_JUMP = "HitJump";
    public const string HIT_DUCK = "HitDuck";
    /// <summary>
    /// STUMBLE_LEFT and STUMBLE_RIGHT name the same clip, so an IsPlaying check on either tests one
    /// clip.
    /// </summary>
    public const string STUMBLE_LEFT = "Stumble";
    public const string STUMBLE_RIGHT = "Stumble";
    public const string RAMP_JUMP = "RampTrick1";
    public const string JUMP_LAND = "JumpLand";
    /// <summary>
    /// HELMET_HIT, HIT_BANANA and SWIM are private; HIT_BANANA plays "Slide", a different clip from
    /// SLIDE ("DuckSlide").
    /// </summary>
    const string HELMET_HIT = "HelmetHit";
    const string HIT_BANANA = "Slide";
    const string SWIM = "Swim";
    /// <summary>
    /// The only two clips PlayPlayerAnimation lets through while a helicopter boost state is
    /// current.
    /// </summary>
    public const string CHOPPER_START = "Chopper";
    public const string CHOPPER_FLY = "Chopper_Idle";
    public const string MEGA_RAMP_LAUNCH = "MegaRampLaunch";
    public const string MEGA_RAMP_FLY = "MegaRampFly";
    public const string MEGA_RAMP_DROP = "MegaRampFly2Drop";
    public const string MEGA_RAMP_RIDE = "MegaRampRide";
    /// <summary>
    /// Played only on the glider object, through PlayGliderAnimation.
    /// </summary>
    public const string GLIDER_OPEN = "Open";
    public const string GLIDER_FLY = "Fly";
    public const string GLIDER_CLOSE = "Close";
    /// <summary>
    /// Played on both the rider and the rocket object, so both need clips with these names.
    /// </summary>
    public const string RIDE_DEATH_ROCKET = "DeathRocketRide";
    public const string START_DEATH_ROCKET = "DeathRocketStart";
    public const string END_DEATH_ROCKET = "DeathRocketEnd";
    /// <summary>
    /// Each start clip pairs with a looping clip; currentStartGrind and currentGrind always hold
    /// one pair together.
    /// </summary>
    public const string GRIND_RIGHT_START = "Grind_RightStart";
    public const string GRIND_RIGHT = "Grind_Right";
    public const string GRIND_CENTER_START = "GrindCentreStart";
    public const string GRIND_CENTER = "GrindCentre";
    public const string GRIND_REAR_START = "GrindRearStart";
    public const string GRIND_REAR = "GrindRear";

    // References.
    private GameObject m_PlayerObject;
    private GameObject m_PlayerBikeObject;
    private GameObject m_PlayerGliderObject;
    private GameObject m_PlayerDeathRocketObject;
    /// <summary>
    /// The first grind uses the rear pair; a new pair is rolled only in the JUMPING case of the
    /// grinding branch.
    /// </summary>
    private string currentGrind = GRIND_REAR;
    private string currentStartGrind = GRIND_REAR_START;
    /// <summary>
    /// Emits only while grinding on the ground; it is moved to the player's position on each such
    /// check.
    /// </summary>
    private ParticleSystem GrindSparks;
    private Transform grindSparkTransform;
    private Transform playerTransform;
    /// <summary>
    /// Copy of the state passed to the last CheckRightAnimationPlaying call; before the first call
    /// it reads Running.
    /// </summary>
    private PlayerState currentPlayerState = PlayerState.Running;

    /// Initialise the handler.
    /// The object with all characters.
    /// The bike object.
    /// The glider object.
    /// The death rocket object.
    /// The subobject particles affecting the wheels with sparks.
    public PlayerAnimation(GameObject m_PlayerObject, GameObject m_PlayerBikeObject, GameObject m_PlayerGliderObject, GameObject m_PlayerDeathRocketObject, ParticleSystem GrindSparks)
    {
        // GrindSparks and m_PlayerObject are dereferenced here, so a null argument throws when the
        // handler is built.
        playedStartRun = false;
        this.GrindSparks = GrindSparks;
        // Stopped at once so no sparks show until the first grounded grinding check starts them.
        GrindSparks.Stop();
        // Transforms are cached so the grounded grinding check can reposition the sparks on every
        // call without looking them up again.
        grindSparkTransform = GrindSparks.transform;

        this.m_PlayerObject = m_PlayerObject;
        playerTransform = m_PlayerObject.transform;
        this.m_PlayerBikeObject = m_PlayerBikeObject;
        this.m_PlayerGliderObject = m_PlayerGliderObject;
        this.m_PlayerDeathRocketObject = m_PlayerDeathRocketObject;
    }

    /// Checks if we're in the correct state to be playing the current
    /// animation.
    /// Whether we're on the ground or not.
    /// The current player state.
    public void CheckRightAnimationPlaying(bool IsOnGround, PlayerState currentState)
    {
        // Stored before any branch runs, so the PlayRun and PlayPlayerAnimation calls below
        // already see the new state.
        currentPlayerState = currentState;

        // Ground-type states share one recovery switch. The helicopter boost states are included
        // so the chopper clips restart, while PlayPlayerAnimation drops any run clip PlayRun asks
        // for in those states.
        if (currentPlayerState == PlayerState.Running || currentPlayerState == PlayerState.OnHill || currentPlayerState == PlayerState.MegaRamp || currentPlayerState == PlayerState.Halfpipe || currentPlayerState == PlayerState.BoostHelicopter || currentPlayerState == PlayerState.BoostHelicopterStart)
        {
            // Leaving a grind means the next grind begins with its start clip again.
            startedGrind = false;
            switch (m_playerAnimationState)
            {
                // If we're slumping left wait until we're finished,
                // then play a running animation.
                case PlayerAnimation.AnimationState.STUMBLE_LEFT:
                    // Recovery waits for both touch-down and the end of the clip; in the air the
                    // state is left as it is.
                    if (IsOnGround && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(STUMBLE_LEFT)))
                        PlayRun();
                    break;

                // If we're slumping right wait until we're finished,
                // then play a running animation.
                case PlayerAnimation.AnimationState.STUMBLE_RIGHT:
                    if (IsOnGround && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(STUMBLE_RIGHT)))
                        PlayRun();
                    break;

                // Same rule as the stumbles: back to running only once grounded and the helmet
                // clip has finished.
                case PlayerAnimation.AnimationState.HELMET_HIT:
                    if (IsOnGround && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(HELMET_HIT)))
                        PlayRun();
                    break;

                // Otherwise continue doing whatever we're doing.
                case PlayerAnimation.AnimationState.RUNNING:
                    // Check the running animation is still playing. If it's
                    // not restart it, otherwise the character will freeze.
                    if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(RUN) && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(RUN_START))
                        && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP_LAND))
                        && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(RAMP_RUN))
                        && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(MOVE_LEFT))
                        && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(MOVE_RIGHT)))
                        PlayRun();
                    break;
                // When the slide clip ends on the ground, running resumes; CheckSlide does the
                // same without the ground test.
                case PlayerAnimation.AnimationState.SLIDING:
                    if (IsOnGround && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(SLIDE)))
                        PlayRun();
                    break;
                // Waits until grounded and until no run, lane-change or slide clip is playing, so
                // a lane change or slide made during the fall is not cut off. JumpLand may already
                // have switched the state to RUNNING.
                case PlayerAnimation.AnimationState.FALLING:
                    if (IsOnGround && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(RUN)) && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(MOVE_LEFT))
                        && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(MOVE_RIGHT))
                        && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(SLIDE)))
                        PlayRun();
                    break;
                // The launch clip leads into the fly loop, and the glider's open clip leads into
                // its fly loop; checking both clips in each pair keeps the launch and the open
                // from being cut short.
                case PlayerAnimation.AnimationState.FLYING:
                    if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(MEGA_RAMP_LAUNCH) && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(MEGA_RAMP_FLY)))
                    {
                        PlayPlayerAnimation(MEGA_RAMP_FLY);
                    }
                    if (!m_PlayerGliderObject.GetComponent<Animation>().IsPlaying(GLIDER_OPEN) && (!m_PlayerGliderObject.GetComponent<Animation>().IsPlaying(GLIDER_FLY)))
                    {
                        PlayGliderAnimation(GLIDER_FLY);
                    }
                    break;
                // The chopper start clip is allowed to finish before the fly loop begins.
                case PlayerAnimation.AnimationState.HELICOPTER:
                    if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(CHOPPER_FLY) && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(CHOPPER_START)))
                        PlayPlayerAnimation(CHOPPER_FLY);
                    break;
                // Replays the start clip whenever it ends until ContinueHelicopter switches the
                // state to HELICOPTER.
                case PlayerAnimation.AnimationState.HELICOPTER_START:
                    if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(CHOPPER_START))
                        PlayPlayerAnimation(CHOPPER_START);
                    break;

                default:
                    break;
            }

        }
        else if (currentPlayerState == PlayerState.Flying)
        {
            // Same restart as the FLYING case above, applied only when the recorded state is
            // already FLYING.
            startedGrind = false;
            if (m_playerAnimationState == PlayerAnimation.AnimationState.FLYING)
            {
                if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(MEGA_RAMP_LAUNCH) && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(MEGA_RAMP_FLY)))
                {
                    PlayPlayerAnimation(MEGA_RAMP_FLY);
                }
                if (!m_PlayerGliderObject.GetComponent<Animation>().IsPlaying(GLIDER_OPEN) && (!m_PlayerGliderObject.GetComponent<Animation>().IsPlaying(GLIDER_FLY)))
                {
                    PlayGliderAnimation(GLIDER_FLY);
                }
            }
        }
        else if (currentPlayerState == PlayerState.DeathRocket)
        {
            startedGrind = false;

            if (m_playerAnimationState == PlayerAnimation.AnimationState.RIDE_DEATH_ROCKET)
            {
                // The ride loop resumes only after the start or end clip is over. It is played
                // directly on the rider and the rocket, so the bike gets no rocket clip and the
                // helicopter filter is not applied.
                if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(RIDE_DEATH_ROCKET) && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(START_DEATH_ROCKET)) && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(END_DEATH_ROCKET)))
                {
                    m_PlayerObject.GetComponent<Animation>().Play(RIDE_DEATH_ROCKET);
                    m_PlayerDeathRocketObject.GetComponent<Animation>().Play(RIDE_DEATH_ROCKET);
                }
            }
        }
        else if (currentPlayerState == PlayerState.Grinding)
        {
            // Sparks run only while grounded on a grind and are stopped in the air, whatever the
            // animation state.
            if (IsOnGround)
            {
                if (!GrindSparks.isPlaying)
                    GrindSparks.Play();

                grindSparkTransform.position = playerTransform.position;
            }
            else
            {
                if (GrindSparks.isPlaying)
                    GrindSparks.Stop();
            }

            // States not listed here, such as stumbles or hits, pass through this switch with no
            // change.
            switch (m_playerAnimationState)
            {
                //We only use the start transitional animation if we
                //must go from the running animation to the grind animation
                case PlayerAnimation.AnimationState.RUNNING:
                    // From running, the start clip plays once and the state becomes GRINDING, so
                    // later calls take the loop path.
                    if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(currentStartGrind))
                    {
                        PlayPlayerAnimation(currentStartGrind);
                        m_playerAnimationState = PlayerAnimation.AnimationState.GRINDING;
                        startedGrind = true;
                    }
                    break;

                //Check if we stopped transitioning to the grinding animation and
                //need to start the constant grinding loop animation.
                case PlayerAnimation.AnimationState.GRINDING:
                    // Acts only when neither grind clip is playing. For example, coming from
                    // RUNNING, the start clip plays and startedGrind is true. The following calls
                    // do nothing while it plays, and once it ends the loop is crossfaded in.
                    if ((!m_PlayerObject.GetComponent<Animation>().IsPlaying(currentGrind)) && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(currentStartGrind)))
                    {
                        if (startedGrind)
                        {
                            // The loop is crossfaded so it blends out of the end of the start
                            // clip.
                            PlayPlayerAnimation(currentGrind, true);
                            m_playerAnimationState = PlayerAnimation.AnimationState.GRINDING;
                        }
                        else
                        {
                            // Reached in GRINDING with startedGrind false, which a non-grinding
                            // branch can cause. The start clip is played first, and the loop
                            // follows on a later call.
                            startedGrind = true;
                            PlayPlayerAnimation(currentStartGrind);
                            m_playerAnimationState = PlayerAnimation.AnimationState.GRINDING;
                        }
                    }
                    break;

                //If we stopped grinding on the air we must choose a new
                //transition and a grinding animation to play when we
                //touch down on the ground again.
                case PlayerAnimation.AnimationState.JUMPING:
                    // On landing with no jump, double-jump or grind clip still running, the grind
                    // starts with the current start clip. While any of those conditions fails,
                    // each call re-rolls the pair, so the one used is whatever the last airborne
                    // call chose.
                    if (IsOnGround && !m_PlayerObject.GetComponent<Animation>().IsPlaying(currentStartGrind) && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(currentGrind)) && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP1)) && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP2)) && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP3)) && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(DOUBLE_JUMP)))
                    {
                        PlayPlayerAnimation(currentStartGrind);
                        m_playerAnimationState = PlayerAnimation.AnimationState.GRINDING;
                        startedGrind = true;
                    }
                    else
                    {
                        // RANDOM
                        startedGrind = false;
                        // With integer bounds the upper limit is exclusive, so this yields 0, 1 or
                        // 2, picking the right, rear or centre pair.
                        int random = UnityEngine.Random.Range(0, 3);
                        switch (random)
                        {
                            case 0:
                                currentStartGrind = GRIND_RIGHT_START;
                                currentGrind = GRIND_RIGHT;
                                break;
                            case 1:
                                currentStartGrind = GRIND_REAR_START;
                                currentGrind = GRIND_REAR;
                                break;
                            case 2:
                                currentStartGrind = GRIND_CENTER_START;
                                currentGrind = GRIND_CENTER;
                                break;
                            default:
                                currentStartGrind = GRIND_RIGHT_START;
                                currentGrind = GRIND_RIGHT;
                                break;
                        }
                    }
                    break;

                //We're on the air, wait until we touch down fot the grinding
                //animations to start and the sparks to begin.
                case PlayerAnimation.AnimationState.FALLING:
                    // No ground test here: the start clip plays as soon as it is not already
                    // playing, while the sparks follow the ground flag above.
                    if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(currentStartGrind))
                    {
                        PlayPlayerAnimation(currentStartGrind);
                        m_playerAnimationState = PlayerAnimation.AnimationState.GRINDING;
                        startedGrind = true;
                    }
                    break;

                //if we're announced to grind on the ground from the
                //sliding animation, we must start the grind animation.
                case PlayerAnimation.AnimationState.SLIDING:
                    // Same as the falling case: a slide turns straight into the grind start clip.
                    if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(currentStartGrind))
                    {
                        PlayPlayerAnimation(currentStartGrind);
                        m_playerAnimationState = PlayerAnimation.AnimationState.GRINDING;
                        startedGrind = true;
                    }
                    break;
            }
        }

        // Turn off hidden glider
        if (m_PlayerGliderObject.activeInHierarchy && !(m_PlayerGliderObject.GetComponent<Animation>().IsPlaying(GLIDER_OPEN)) && !(m_PlayerGliderObject.GetComponent<Animation>().IsPlaying(GLIDER_FLY)) && !(m_PlayerGliderObject.GetComponent<Animation>().IsPlaying(GLIDER_CLOSE)))
        {
            // Runs on every call whatever the state. Once none of the three glider clips is
            // playing, for example after GLIDER_CLOSE ends, the glider is hidden.
            m_PlayerGliderObject.SetActive(false);
        }
    }

    /// Change left or right lane.
    /// Change to the left?
    /// Whether we're on the ground.
    public void ChangeLane(bool left, bool IsOnGround)
    {
        // The dodge sound plays on every call, even when PlayPlayerAnimation later drops the clip
        // during a boost.
        GameAudioController.PlayDodge();

        if (left)
        {
            // Eat the animation if not complete.
            if (m_PlayerObject.GetComponent<Animation>().IsPlaying(MOVE_LEFT))
            {
                // A repeated move in the same direction rewinds the clip on both the rider and the
                // bike, then crossfades, so each tap restarts the move.
                m_PlayerObject.GetComponent<Animation>().Rewind(MOVE_LEFT);
                m_PlayerBikeObject.GetComponent<Animation>().Rewind(MOVE_LEFT);
                PlayPlayerAnimation(MOVE_LEFT, true);
            }
            else if (IsOnGround)
            {
                // On the ground the clip starts at once; in the air it is crossfaded from whatever
                // is playing. The animation state is not changed, and the RUNNING check leaves
                // MOVE clips running.
                PlayPlayerAnimation(MOVE_LEFT);
            }
            else
            {
                PlayPlayerAnimation(MOVE_LEFT, true);
            }
        }
        else
        {
            // Eat the animation if not complete.
            if (m_PlayerObject.GetComponent<Animation>().IsPlaying(MOVE_RIGHT))
            {
                m_PlayerObject.GetComponent<Animation>().Rewind(MOVE_RIGHT);
                m_PlayerBikeObject.GetComponent<Animation>().Rewind(MOVE_RIGHT);
                PlayPlayerAnimation(MOVE_RIGHT, true);
            }
            else if (IsOnGround)
            {
                PlayPlayerAnimation(MOVE_RIGHT);
            }
            else
            {
                PlayPlayerAnimation(MOVE_RIGHT, true);
            }
        }
    }


    /// Play a jump animation.
    /// Is it a double jump?
    public void Jump(bool doubleJump)
    {
        if (!doubleJump)
        {
            // RANDOM
            int random = UnityEngine.Random.Range(0, 3);
            // Each value has a one-in-three chance: 0 plays JUMP1, 1 plays JUMP2 and 2 plays
            // JUMP3.
            switch (random)
            {
                case 0:
                    PlayPlayerAnimation(JUMP1, true);
                    break;
                case 1:
                    PlayPlayerAnimation(JUMP2, true);
                    break;
                default:
                    PlayPlayerAnimation(JUMP3, true);
                    break;
            }
        }
        else
        {
            PlayPlayerAnimation(DOUBLE_JUMP, true);
        }
        // Both single and double jumps record JUMPING; DOUBLE_JUMPING is not set here.
        m_playerAnimationState = PlayerAnimation.AnimationState.JUMPING;
    }

    /// Play a slide animation.
    public void Slide()
    {
        // Whenever any rider clip is playing, all clips on the rider and bike are stopped, so the
        // slide crossfades in from a stopped pose.
        if ((m_PlayerObject.GetComponent<Animation>().IsPlaying(SLIDE)) || m_PlayerObject.GetComponent<Animation>().isPlaying)
        {
            m_PlayerObject.GetComponent<Animation>().Stop();
            m_PlayerBikeObject.GetComponent<Animation>().Stop();
        }
        PlayPlayerAnimation(SLIDE, true);
        m_playerAnimationState = PlayerAnimation.AnimationState.SLIDING;
    }

    /// Play a slump animation.
    /// Stumble to the left?
    public void Stumble(bool left)
    {
        // Both directions record STUMBLE_RIGHT. Because both constants name the same clip, the
        // recovery check in CheckRightAnimationPlaying behaves the same either way.
        if (left)
        {
            m_playerAnimationState = PlayerAnimation.AnimationState.STUMBLE_RIGHT;
            PlayPlayerAnimation(STUMBLE_LEFT, true);
        }
        else
        {
            m_playerAnimationState = PlayerAnimation.AnimationState.STUMBLE_RIGHT;
            PlayPlayerAnimation(STUMBLE_RIGHT, true);
        }
    }

    /// Play helmet hit animation and ignore previous state.
    public void HelmetHit()
    {
        // Played without a crossfade, so the current clip is cut at once; PlayRun follows once
        // grounded and the clip has ended.
        m_playerAnimationState = PlayerAnimation.AnimationState.HELMET_HIT;
        PlayPlayerAnimation(HELMET_HIT, false);
    }

    /// Set the animation speed according to the current speed.
    /// The time update multiplier.
    public void UpdateAnimationSpeeds(float PlayerUpdateTimeMultiplier)
    {
        // Run clips are reset to normal speed on every call, whatever the multiplier.
        m_PlayerObject.GetComponent<Animation>()[RUN].speed = 1.0f;
        m_PlayerObject.GetComponent<Animation>()[RAMP_RUN].speed = 1.0f;

        // Jump and slide clips slow down only when the multiplier is below 1. Anything at or above
        // 1 is clamped to 1. Example: a multiplier of 0.5 gives jumps a speed of 0.5 and the slide
        // 0.35. A multiplier of 2 gives jumps 1 and the slide 0.7. When the multiplier is exactly
        // 1, the speeds are set again only if a slower multiplier left them below normal.
        if (PlayerUpdateTimeMultiplier != 1.0f || m_PlayerObject.GetComponent<Animation>()[JUMP1].speed != 1.0f)
        {
            m_PlayerObject.GetComponent<Animation>()[JUMP1].speed = 1.0f * ((PlayerUpdateTimeMultiplier >= 1.0f) ? 1.0f
                : PlayerUpdateTimeMultiplier);

            m_PlayerObject.GetComponent<Animation>()[JUMP2].speed = 1.0f * ((PlayerUpdateTimeMultiplier >= 1.0f) ? 1.0f
                : PlayerUpdateTimeMultiplier);

            m_PlayerObject.GetComponent<Animation>()[JUMP3].speed = 1.0f * ((PlayerUpdateTimeMultiplier >= 1.0f) ? 1.0f
                : PlayerUpdateTimeMultiplier);

            m_PlayerObject.GetComponent<Animation>()[DOUBLE_JUMP].speed = 1.0f * ((PlayerUpdateTimeMultiplier >= 1.0f) ? 1.0f
                : PlayerUpdateTimeMultiplier);

            m_PlayerObject.GetComponent<Animation>()[SLIDE].speed = 0.7f * ((PlayerUpdateTimeMultiplier >= 1.0f) ? 1.0f
                : PlayerUpdateTimeMultiplier);
        }
    }
    /// Play the jump dropping animation.
    /// Are we dead?
    /// The distance to look at to refresh the animation.
    public void JumpDrop(float m_PlayerJumpVelocity, bool IsDead, float distance)
    {
        // The drop clip is considered only when the player is alive. None of the jump, slide,
        // ramp, drop, helmet or landing clips may be playing, and the state must not be flying,
        // helicopter or rocket, so an active move is never replaced.
        if (!IsDead && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP_DROP)) && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(SLIDE)) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP1) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP2) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP3) && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(DOUBLE_JUMP))
            && !(m_PlayerObject.GetComponent<Animation>().IsPlaying(RAMP_JUMP)) && (m_playerAnimationState != PlayerAnimation.AnimationState.FLYING) && (m_playerAnimationState != PlayerAnimation.AnimationState.HELICOPTER)
            && (m_playerAnimationState != PlayerAnimation.AnimationState.RIDE_DEATH_ROCKET)
            && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(MEGA_RAMP_DROP)) && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(HELMET_HIT))
            && (!m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP_LAND)))
        {
            // The height threshold depends on the last stored state. For example, a distance of
            // 0.4 plays the drop clip while running but not on a hill. In other states, such as
            // grinding, nothing happens.
            if (currentPlayerState == PlayerState.Running || currentPlayerState == PlayerState.Halfpipe)
            {
                if (distance > 0.3f)
                {
                    PlayPlayerAnimation(JUMP_DROP, true);
                }

                // FALLING is recorded even when the drop clip was skipped, so the falling recovery
                // in CheckRightAnimationPlaying still returns to running on landing.
                m_playerAnimationState = PlayerAnimation.AnimationState.FALLING;
            }
            else if (currentPlayerState == PlayerState.OnHill || currentPlayerState == PlayerState.MegaRamp)
            {
                if (distance > 0.5f)
                {
                    PlayPlayerAnimation(JUMP_DROP, true);
                }

                m_playerAnimationState = PlayerAnimation.AnimationState.FALLING;
            }
        }
    }
    /// Check if should still be sliding, otherwise play running animation.
    public void CheckSlide()
    {
        // Unlike the SLIDING case, there is no ground test here. Only the rocket state is
        // excluded, so a rocket ride is not replaced by running.
        if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(SLIDE) && (m_playerAnimationState != PlayerAnimation.AnimationState.RIDE_DEATH_ROCKET))
        {
            PlayRun();
        }
    }

    /// Play a death animation.
    /// The type of animation to play.
    public void PlayDeathAnim(AGObstacleDefinition.AnimationType deathAnim)
    {
        // Each obstacle type maps to one clip and one recorded state. DEFAULT and any unlisted
        // value play HIT_LARGE. No crossfade is used, so the death clip starts at once.
        switch (deathAnim)
        {
            case AGObstacleDefinition.AnimationType.HIT_LARGE:
                PlayPlayerAnimation(HIT_LARGE);
                m_playerAnimationState = PlayerAnimation.AnimationState.HIT_LARGE;
                break;
            case AGObstacleDefinition.AnimationType.HIT_MOVING:
                GameAudioController.PlayCarSkid();
                PlayPlayerAnimation(HIT_MOVING);
                m_playerAnimationState = PlayerAnimation.AnimationState.HIT_MOVING;
                break;
            case AGObstacleDefinition.AnimationType.HIT_DUCK:
                PlayPlayerAnimation(HIT_DUCK);
                m_playerAnimationState = PlayerAnimation.AnimationState.HIT_DUCK;
                break;
            case AGObstacleDefinition.AnimationType.HIT_JUMP:
                PlayPlayerAnimation(HIT_JUMP);
                m_playerAnimationState = PlayerAnimation.AnimationState.HIT_JUMP;
                break;
            case AGObstacleDefinition.AnimationType.DEFAULT:
                PlayPlayerAnimation(HIT_LARGE);
                m_playerAnimationState = PlayerAnimation.AnimationState.HIT_LARGE;
                break;
            case AGObstacleDefinition.AnimationType.HIT_BANANA:
                // The banana and swim deaths play their own clips but record HIT_MOVING.
                PlayPlayerAnimation(HIT_BANANA);
                m_playerAnimationState = PlayerAnimation.AnimationState.HIT_MOVING;
                break;
            case AGObstacleDefinition.AnimationType.SWIM:
                AudioManager.Manager.PlaySound(GameAudioController.Instance.WaterSplash);
                PlayPlayerAnimation(SWIM);
                m_playerAnimationState = PlayerAnimation.AnimationState.HIT_MOVING;
                break;
            default:
                PlayPlayerAnimation(HIT_LARGE);
                m_playerAnimationState = PlayerAnimation.AnimationState.HIT_LARGE;
                break;
        }
    }

    /// Play the ramp jump animation.
    public void RampJump()
    {
        // Played without a crossfade and not followed up by CheckRightAnimationPlaying, which has
        // no RAMP_JUMP case.
        PlayPlayerAnimation(RAMP_JUMP);
        m_playerAnimationState = PlayerAnimation.AnimationState.RAMP_JUMP;
    }

    /// Play the animation to slow and touch down.
    public void JumpLand()
    {
        // Only a visible drop is turned into a landing. RUNNING is recorded at once, and the
        // RUNNING check then lets JUMP_LAND finish before restarting the run.
        if (m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP_DROP))
        {
            PlayPlayerAnimation(JUMP_LAND);
            m_playerAnimationState = PlayerAnimation.AnimationState.RUNNING;
        }
    }

    /// Play the start of helicopter boosting.
    public void StartHelicopter()
    {
        // The state is set first; the clip is played only if it is not already running, so
        // repeated calls do not restart it.
        m_playerAnimationState = PlayerAnimation.AnimationState.HELICOPTER_START;

        if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(CHOPPER_START))
        {
            PlayPlayerAnimation(CHOPPER_START);
        }
    }

    /// Continue helicopter animation.
    public void ContinueHelicopter()
    {
        // Changes only the state; the HELICOPTER case starts the fly loop once the start clip
        // ends.
        m_playerAnimationState = PlayerAnimation.AnimationState.HELICOPTER;
    }

    /// Stop helicopter.
    public void StopHelicopter()
    {
        // Changes only the state; the next RUNNING check calls PlayRun once no run or lane-change
        // clip is playing.
        m_playerAnimationState = PlayerAnimation.AnimationState.RUNNING;
    }


    /// Show and open the glider.
    public void OpenGlider()
    {
        // Activated before its clips are played; CheckRightAnimationPlaying hides it again once
        // none of its clips is running.
        m_PlayerGliderObject.SetActive(true);

        PlayGliderAnimation(GLIDER_OPEN);
        PlayPlayerAnimation(MEGA_RAMP_LAUNCH);

        m_playerAnimationState = PlayerAnimation.AnimationState.FLYING;
    }

    /// Stop the glider.
    public void StopGlide()
    {
        // FALLING makes the landing recovery return to running, and the close clip keeps the
        // glider visible until it ends.
        m_playerAnimationState = PlayerAnimation.AnimationState.FALLING;

        PlayGliderAnimation(GLIDER_CLOSE);
        PlayPlayerAnimation(MEGA_RAMP_DROP);
    }

    /// Show and launch the death rocket.
    public void StartDeathRocket()
    {
        // The rider and bike get the start clip through PlayPlayerAnimation, while the rocket
        // object gets it directly.
        m_PlayerDeathRocketObject.SetActive(true);

        PlayPlayerAnimation(START_DEATH_ROCKET);
        m_PlayerDeathRocketObject.GetComponent<Animation>().Play(START_DEATH_ROCKET);

        m_playerAnimationState = PlayerAnimation.AnimationState.RIDE_DEATH_ROCKET;
    }

    /// Stop the death rocket.
    public void StopDeathRocket()
    {
        // The state stays RIDE_DEATH_ROCKET and the rocket stays active. The DeathRocket branch
        // holds back the ride loop while this end clip plays.
        m_PlayerDeathRocketObject.GetComponent<Animation>().Play(END_DEATH_ROCKET);
        m_PlayerObject.GetComponent<Animation>().Play(END_DEATH_ROCKET);
    }

    /// Play the most appropiate type of running animation.
    private void PlayRun()
    {
        // The very first request plays the "Start" clip. Later requests wait until it has
        // finished, then pick the ramp run on a hill or mega ramp, or the plain ride otherwise.
        // While "Start" is playing, neither the clip nor the state changes.
        if (!playedStartRun)
        {
            playedStartRun = true;
            PlayPlayerAnimation(RUN_START, true);
            m_playerAnimationState = PlayerAnimation.AnimationState.RUNNING;
        }

        else if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(RUN_START))
        {
            if (currentPlayerState == PlayerState.OnHill || currentPlayerState == PlayerState.MegaRamp)
            {
                PlayPlayerAnimation(RAMP_RUN, true);
                m_playerAnimationState = PlayerAnimation.AnimationState.RUNNING;
            }
            else
            {
                PlayPlayerAnimation(RUN, true);
                m_playerAnimationState = PlayerAnimation.AnimationState.RUNNING;
            }
        }
    }

    /// Play a player animation.
    /// What animation to play.
    /// Should we do a quick crossfade?
    private void PlayPlayerAnimation(string anim, bool crossfade = false)
    {
        // During a helicopter boost every clip except the two chopper clips is dropped without
        // error, but callers still record their own animation state.
        if (currentPlayerState == PlayerState.BoostHelicopter || currentPlayerState == PlayerState.BoostHelicopterStart)
        {
            if (anim != CHOPPER_FLY && anim != CHOPPER_START)
                return;
        }

        // The same clip name goes to the rider and the bike so they stay in step, either cut in at
        // once or crossfaded with the library's default fade length.
        if (!crossfade)
        {
            m_PlayerObject.GetComponent<Animation>().Play(anim);
            m_PlayerBikeObject.GetComponent<Animation>().Play(anim);
        }
        else
        {
            m_PlayerObject.GetComponent<Animation>().CrossFade(anim);
            m_PlayerBikeObject.GetComponent<Animation>().CrossFade(anim);
        }
    }

    /// Play a glider animation.
    /// What animation to play.
    /// Should we do a quick crossfade?
    private void PlayGliderAnimation(string anim, bool crossfade = false)
    {
        // Drives only the glider, with no boost filter; every caller in this class uses the
        // default, so glider clips always start at once.
        if (!crossfade)
        {
            m_PlayerGliderObject.GetComponent<Animation>().Play(anim);
        }
        else
        {
            m_PlayerGliderObject.GetComponent<Animation>().CrossFade(anim);
        }
    }
}

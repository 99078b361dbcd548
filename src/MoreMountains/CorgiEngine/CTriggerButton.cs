/*
 * Drives a single TargetObj as a floor switch. Start records the resting position and puts the
 * target into the idle state given by StartSwitchOn; when a box or a qualifying Character enters
 * the trigger, the button starts its press animation and the target gets the opposite state; when
 * it leaves, the idle state is sent back. Which calls a target receives depends only on the
 * components it carries, and each check is independent, so a target with several such components
 * gets every matching call. isBoxDown and isPlayerDown track what is holding the switch, and
 * Update consumes ButtonDownOn and ButtonUpOn to move or rotate the button frame by frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	public class CTriggerButton : MonoBehaviour
	{
        /// <summary>
        /// When true, Start turns this object's BoxCollider2D into a trigger so that the trigger
        /// handlers below receive the presses.
        /// </summary>
        public bool Triggerd = true;

        /// <summary>
        /// Normal accepts boxes and any Character; Water or Fire ignore boxes entirely and accept
        /// only a Character whose elemental state matches.
        /// </summary>
        public enum Elemental
        {
			Normal,	 
			Water,
            Fire
		};		 

        public Elemental Elementals;

        /// <summary>
        /// Up makes DownPos lie ButtonDownYPos below the resting position; Down places it above
        /// instead.
        /// </summary>
        public enum Direction
        {
			Up,     
			Down
		};

		public Direction Directions;

        /// <summary>
        /// Filled from the entering Character on each press and read only for the Elementals check.
        /// </summary>
        protected MoreMountains.Tools.MMStateMachine<CharacterStates.ElementalStates> _ElementalStates;

        /// <summary>
        /// Must be assigned, because every handler calls GetComponent on it without a null check.
        /// </summary>
        public GameObject TargetObj;

        /// <summary>
        /// Idle state of the target: presses send !StartSwitchOn and releases send StartSwitchOn,
        /// so with false a press grants a MovingPlatform movement and stepping off withdraws it.
        /// </summary>
        public bool StartSwitchOn = false;		
		/// <summary>
		/// With OnlyOne, the first completed character press latches: later character entries are
		/// ignored and OnTriggerExit2D returns at once for every collider, so the switch is never
		/// released.
		/// </summary>
		public bool OnlyOne = false;	
        /// <summary>
        /// OnlyBox makes the switch react to boxes only; every collider is dropped right after the
        /// box branch.
        /// </summary>
        public bool OnlyBox = false;

		/// <summary>
		/// ButtonDownYPos is the real travel distance used to build DownPos; ButtonDownPosition is
		/// only tested against zero in Update.
		/// </summary>
		public float ButtonDownYPos;	
		public float ButtonDownPosition = -0.1f;      
        /// <summary>
        /// Units per second going down; the return trip uses five times this. Example: 0.3 at 50
        /// fps moves 0.006 per frame down and 0.03 per frame up.
        /// </summary>
        public float ButtonDownspeed = 0.3f;	  
        public float ButtonDownTime = 0.5f;
		/// <summary>
		/// These are requests polled by Update; handlers set one and clear the other, and Update
		/// clears each one when its end point is reached.
		/// </summary>
		public bool ButtonDownOn;	
		public bool ButtonUpOn;	
		public bool ButtonMoved;	
		/// <summary>
		/// Rotating buttons turn by RotateSpeed degrees per second in RotationSpace instead of
		/// sliding.
		/// </summary>
		public bool ButtonRotate;	
        public Vector3 RotateSpeed;
        public float MaxRotate;
        public Space RotationSpace = Space.Self;

        /// <summary>
        /// Set after any completed character press, but checked only together with OnlyOne.
        /// </summary>
        bool OnlyOneMoved = false;
        private Vector3 Uppos;
		private Vector3 DownPos;

        /// <summary>
        /// Occupancy flags: press signals go out only when the other occupant is absent, and
        /// release signals only when both have left.
        /// </summary>
        bool isBoxDown = false;
        bool isPlayerDown = false;

        public GameObject[] g_Particles;

        /// <summary>
        /// Optional camera helper, separate from TargetObj, that only receives ScriptActives(true)
        /// on a character press.
        /// </summary>
        public CameraOtherPosMoved _CameraOtherPosMoved;

        private int i;

		/// <summary>
		/// Snaps back to Uppos and clears all press state, then resends the idle state to
		/// PuzzleMaze, MovingPlatform and PuzzleClock only; other targets keep whatever the last
		/// press left. Uppos is zero until Start has run.
		/// </summary>
		public virtual void Initialization()
		{
			transform.position = this.Uppos;

            OnlyOneMoved = false;
            ButtonDownOn = false;
            ButtonUpOn = false;
            isBoxDown = false;
            ButtonMoved = false;
            isPlayerDown = false;

            #region OnApear
            if (TargetObj.GetComponent<PuzzleMaze>() != null)
            {
                TargetObj.GetComponent<PuzzleMaze>().MovedSignal(StartSwitchOn);
            }
            if (TargetObj.GetComponent<MovingPlatform>() != null)
            {
                // Here MovingPlatform is prepared with SetMovementAuthorization(StartSwitchOn),
                // whereas Start sets ScriptActivated to !StartSwitchOn, so the two methods prepare
                // it through different members.
                TargetObj.GetComponent<MovingPlatform>().SetMovementAuthorization(StartSwitchOn);
            }
            if (TargetObj.GetComponent<PuzzleClock>() != null)
            {
                TargetObj.GetComponent<PuzzleClock>().CanAction(StartSwitchOn);
            }
            #endregion

            UpdateParticle();
        }

		protected virtual void Start()
		{
			// A missing BoxCollider2D is tolerated here; the button then gets no trigger events
			// unless another collider supplies them.
			var Butoncollider2D = GetComponent<BoxCollider2D>();
			if(Butoncollider2D != null && Triggerd)
			{
				Butoncollider2D.isTrigger = true;
			}

			// The resting position is captured once, so moving the button object after Start
			// leaves Uppos and DownPos at their old places.
			this.Uppos = transform.position;

			// Example: at y 2 with ButtonDownYPos 0.2, Up gives DownPos.y 1.8 and Down gives 2.2.
			if(this.Directions == Direction.Up)
			{
				this.DownPos = new Vector3(transform.position.x, transform.position.y - this.ButtonDownYPos , transform.position.z);
			}
			else
			{
				this.DownPos = new Vector3(transform.position.x, transform.position.y  +  this.ButtonDownYPos, transform.position.z);
			}
            this.isBoxDown = false;
            this.isPlayerDown = false;

            #region Awake
            if (TargetObj.GetComponent<PuzzleMaze>() != null)
            {
                TargetObj.GetComponent<PuzzleMaze>().MovedSignal(StartSwitchOn);
            }
            // AutoMoveZone works in reverse: its collider is set to !StartSwitchOn while idle,
            // every press sets it to StartSwitchOn, and neither exit branch changes it again.
            if(TargetObj.GetComponent<AutoMoveZone>() != null)
            {
                // This and the Jumper and Wind cases need a BoxCollider2D on the target too;
                // GetComponent returns null otherwise and the assignment throws.
                TargetObj.GetComponent<BoxCollider2D>().enabled = !StartSwitchOn;
            }
            if (TargetObj.GetComponent<MovingPlatform>() != null)
            {
                TargetObj.GetComponent<MovingPlatform>().ScriptActivated = !StartSwitchOn;
            }
            if (TargetObj.GetComponent<Jumper>() != null)
            {
                TargetObj.GetComponent<BoxCollider2D>().enabled = StartSwitchOn;

            }
            if (TargetObj.GetComponent<CorgiControllerPhysicsVolume2D>() != null)
            {
                // Only a target named exactly "Wind" has its collider toggled; other physics
                // volumes are left alone here.
                if (TargetObj.name == "Wind")
                {
                    TargetObj.GetComponent<BoxCollider2D>().enabled = StartSwitchOn;
                }
            }
            if (TargetObj.GetComponent<CameraOtherPosMoved>() != null)
            {
                TargetObj.GetComponent<CameraOtherPosMoved>().enabled = StartSwitchOn;
            }
            if (TargetObj.GetComponent<AutoRotate>() != null)
            {
                TargetObj.GetComponent<AutoRotate>().ScriptOn(StartSwitchOn);
            };
            #endregion
            

            UpdateParticle();
        }
		
		protected virtual void Update()
		{
            

            #region ButtonDown

            if (ButtonDownOn)
            {
                ButtonMoved = true;

                // MaxRotate is compared with the quaternion's z component, not with degrees; a
                // pure z rotation of -30 degrees gives a z of about -0.26.
                if (ButtonRotate)
                {
                    transform.Rotate(RotateSpeed * Time.deltaTime, RotationSpace);

                    if (transform.rotation.z < MaxRotate)
                    {
                        ButtonDownOn = false;
                    }
                }
                else
                {
                    // A zero ButtonDownPosition returns from Update altogether, so while
                    // ButtonDownOn stays set the button never slides and the release block below
                    // never runs.
                    if (this.ButtonDownPosition == 0)
                    {
                        return;
                    }
                    else
                    {
                        float y = Time.deltaTime * this.ButtonDownspeed;

                        if (this.Directions == Direction.Up)
                        {
                            transform.Translate(Vector2.down * y);

                            // Overshoot is snapped back to DownPos, so the end position does not
                            // depend on frame rate.
                            if (transform.position.y < this.DownPos.y)
                            {
                                this.ButtonDownOn = false;
                                transform.position = this.DownPos;
                            }
                        }
                        else
                        {
                            transform.Translate(Vector2.down * y);
                            if (transform.position.y > this.DownPos.y)
                            {
                                this.ButtonDownOn = false;
                                transform.position = this.DownPos;
                            }
                        }
                        // A zero ButtonDownTime ends the press after this single step, leaving the
                        // button part-way down.
                        if (ButtonDownTime == 0)
                        {
                            ButtonDownOn = false;
                        }
                    }
                }
            }
            #endregion

            #region ButtonUp

            if (ButtonUpOn)
            {
                // ButtonMoved is cleared as soon as the release starts, not when the button
                // arrives.
                ButtonMoved = false;

                if (ButtonRotate)
                {
                    transform.Rotate(-RotateSpeed * Time.deltaTime, RotationSpace);

                    // The release ends once the quaternion z becomes positive, without snapping,
                    // so the rest angle can overshoot by up to one frame's rotation.
                    if (transform.rotation.z > 0f)
                    {
                        ButtonUpOn = false;
                    }
                }
                else
                {
                    if (this.ButtonDownPosition == 0)
                    {
                        return;
                    }
                    else
                    {
                        float y = Time.deltaTime * this.ButtonDownspeed * 5;

                        if (this.Directions == Direction.Up)
                        {
                            transform.Translate(Vector2.up * y);

                            if (transform.position.y > this.Uppos.y)
                            {
                                transform.position = this.Uppos;
                                this.ButtonUpOn = false;
                            }
                        }
                        else
                        {
                            transform.Translate(Vector2.up * y);
                            if (transform.position.y < this.Uppos.y)
                            {
                                transform.position = this.Uppos;
                                this.ButtonUpOn = false;
                            }
                        }
                    }
                }
            }
            #endregion
        }
		
		protected virtual void OnTriggerEnter2D(Collider2D collider)
		{
            //상자 온트리거
            if (collider.gameObject.tag == "BOX")
			{
                // A box on a Water or Fire switch returns here and skips the character checks
                // below as well.
                if (Elementals != Elemental.Normal)
                    return;

                // If a character already holds the switch, the target is already in the pressed
                // state, so the box only records that it is present.
                if(isPlayerDown == false)
                {
                    #region OnBox
                    if (TargetObj.GetComponent<AutoMoveZone>() != null)
                    {
                        TargetObj.GetComponent<BoxCollider2D>().enabled = StartSwitchOn;
                    }
                    if (TargetObj.GetComponent<MovingPlatform>() != null)
                    {
                        TargetObj.GetComponent<MovingPlatform>().SetMovementAuthorization(!StartSwitchOn);
                    }
                    if (TargetObj.GetComponent<Jumper>() != null)
                    {
                        TargetObj.GetComponent<BoxCollider2D>().enabled = !StartSwitchOn;
                        if (TargetObj.GetComponent<Jumper>() != null)
                            TargetObj.GetComponent<Animator>().enabled = !StartSwitchOn;
                    }
                    if (TargetObj.GetComponent<CorgiControllerPhysicsVolume2D>() != null)
                    {
                        if (TargetObj.name == "Wind")
                        {
                            TargetObj.GetComponent<BoxCollider2D>().enabled = !StartSwitchOn;
                        }
                    }
                    if (TargetObj.GetComponent<CameraOtherPosMoved>() != null)
                    {
                        TargetObj.GetComponent<CameraOtherPosMoved>().enabled = !StartSwitchOn;
                    }
                       
                    // Puzzlesharp gets SwitchOn on every press, and neither exit branch sends it
                    // anything.
                    if (TargetObj.GetComponent<Puzzlesharp>() != null)
                    {
                        TargetObj.GetComponent<Puzzlesharp>().SwitchOn();
                    }
                    if (TargetObj.GetComponent<AutoRotate>() != null)
                    {
                        TargetObj.GetComponent<AutoRotate>().ScriptOn(!StartSwitchOn);
                    }

                    #endregion
                }
                // Set whether or not signals were sent, so that the exit bookkeeping sees the box.
                isBoxDown = true;

                if (isPlayerDown == false)
                {
                    ButtonDownOn = true;
                    ButtonUpOn = false;
                    UpdateParticle();
                }
			}
			// Reached for every collider, boxes included; a box without a Character component then
			// stops at the null check below.
			if(this.OnlyBox)
				return;
				
			if(this.OnlyOne && this.OnlyOneMoved)
				return;

			Character character = collider.gameObject.GetComponent <Character>();

			if (character == null)	
				return;
			
			this._ElementalStates = character.ElemantalState;

            // Normal skips both element checks, so any Character qualifies.
            if(Elementals == Elemental.Water)
            {
                if (this._ElementalStates.CurrentState != CharacterStates.ElementalStates.Water)
                    return;
            }

            if (Elementals == Elemental.Fire)
            {
                if (this._ElementalStates.CurrentState != CharacterStates.ElementalStates.Fire)
                    return;
            }

            //player 온트리거
            isPlayerDown = true;

            // A character arriving while a box holds the switch only records itself; the target
            // already got the pressed state from the box.
            if (isBoxDown == false)
            {
                ButtonDownOn = true;
                ButtonUpOn = false;

                #region OnPlayer

                if (_CameraOtherPosMoved != null)
                {
                    _CameraOtherPosMoved.ScriptActives(true);
                }

                if (TargetObj.GetComponent<PuzzleButton>() != null)
                {
                    // A button named "Reset" resets the puzzle and returns, skipping the
                    // OnlyOneMoved latch and UpdateParticle at the end.
                    if (this.gameObject.name == "Reset")
                    {
                        TargetObj.GetComponent<PuzzleButton>().PuzzleReset();
                        return;
                    }
                    else
                    {
                        // The first character of the name is the index: "4_Red" gives 4. Names
                        // must start with a digit within ButtonOn's range, or Parse or the
                        // indexing throws.
                        string buttonIndex = this.gameObject.name.Substring(0, 1);
                        // Only a button that is not yet on gets activated, so pressing it again
                        // does nothing.
                        if (TargetObj.GetComponent<PuzzleButton>().ButtonOn[int.Parse(buttonIndex)] == false)
                        {
                            TargetObj.GetComponent<PuzzleButton>().ButtonActive(this.gameObject.name);
                        }
                    }

                }
                if (TargetObj.GetComponent<PuzzleWord>() != null)
                {
                    if (this.gameObject.name == "Reset")
                    {
                        TargetObj.GetComponent<PuzzleWord>().ResetWord();
                    }
                    else
                    {
                        TargetObj.GetComponent<PuzzleWord>().RewardBox = !StartSwitchOn;
                    }
                }

                if (TargetObj.GetComponent<WaterPump>() != null)
                {
                    TargetObj.GetComponent<WaterPump>().WaterOn = !StartSwitchOn;
                }
                if (TargetObj.GetComponent<SoapMixer>() != null)
                {
                    TargetObj.GetComponent<SoapMixer>().MixerOn = !StartSwitchOn;
                }

                // PuzzlePiano and PuzzleColorBoard receive this object's name, so renaming a
                // button changes which key or answer it adds.
                if (TargetObj.GetComponent<PuzzlePiano>() != null)
                {
                    TargetObj.GetComponent<PuzzlePiano>().KeyAdd(this.gameObject.name);
                }
                if (TargetObj.GetComponent<PuzzleMaze>() != null)
                {
                    TargetObj.GetComponent<PuzzleMaze>().MovedSignal(!StartSwitchOn);
                }
                if (TargetObj.GetComponent<AutoMoveZone>() != null)
                {
                    TargetObj.GetComponent<BoxCollider2D>().enabled = StartSwitchOn;
                }

                if (TargetObj.GetComponent<MovingPlatform>() != null)
                {
                    TargetObj.GetComponent<MovingPlatform>().SetMovementAuthorization(!StartSwitchOn);
                }
                if (TargetObj.GetComponent<Jumper>() != null)
                {
                    TargetObj.GetComponent<BoxCollider2D>().enabled = !StartSwitchOn;
                    // The optional child "wind" is activated on press, and neither exit branch
                    // deactivates it.
                    if (TargetObj.gameObject.transform.Find("wind") != null)
                        TargetObj.gameObject.transform.Find("wind").gameObject.SetActive(true);
                }
                if (TargetObj.GetComponent<CorgiControllerPhysicsVolume2D>() != null)
                {
                    if (TargetObj.name == "Wind")
                    {
                        TargetObj.GetComponent<BoxCollider2D>().enabled = !StartSwitchOn;
                    }
                    // Every entry in ChildObject is activated; an empty array does nothing.
                    if (TargetObj.GetComponent<CorgiControllerPhysicsVolume2D>().ChildObject.Length > 0)
                    {
                        for (i = 0; i < TargetObj.GetComponent<CorgiControllerPhysicsVolume2D>().ChildObject.Length; ++i)
                        {
                            TargetObj.GetComponent<CorgiControllerPhysicsVolume2D>().ChildObject[i].SetActive(true);
                        }
                    }
                }
                if (TargetObj.GetComponent<PuzzleClickTimming>() != null)
                {
                    TargetObj.GetComponent<PuzzleClickTimming>().ClickButtone();
                }
                if (TargetObj.GetComponent<PuzzleTimerStoper>() != null)
                {
                    TargetObj.GetComponent<PuzzleTimerStoper>().TimerOn(true);
                }
                if (TargetObj.GetComponent<PuzzleTimer>() != null)
                {
                    TargetObj.GetComponent<PuzzleTimer>().DryStart();
                }
                if (TargetObj.GetComponent<PuzzleClock>() != null)
                {
                    TargetObj.GetComponent<PuzzleClock>().CanAction(!StartSwitchOn);
                }
                if (TargetObj.GetComponent<CameraOtherPosMoved>() != null)
                {
                    TargetObj.GetComponent<CameraOtherPosMoved>().enabled = !StartSwitchOn;
                }
                if (TargetObj.GetComponent<Puzzlesharp>() != null)
                {
                    TargetObj.GetComponent<Puzzlesharp>().SwitchOn();
                }
                if (TargetObj.GetComponent<AutoRotate>() != null)
                {
                    TargetObj.GetComponent<AutoRotate>().ScriptOn(!StartSwitchOn);
                }
                if (TargetObj.GetComponent<Lock>() != null)
                {
                    TargetObj.GetComponent<Lock>().AddCheckVectorX();
                }
                if (TargetObj.GetComponent<PuzzleWaterBomb>() != null)
                {
                    TargetObj.GetComponent<PuzzleWaterBomb>().ActionOn(!StartSwitchOn);
                }
                

                if (TargetObj.GetComponent<PuzzleWaterTimer>() != null)
                {
                    TargetObj.GetComponent<PuzzleWaterTimer>().TimerOn();
                }

                if (TargetObj.GetComponent<PuzzleMochippa>() != null)
                {
                    TargetObj.GetComponent<PuzzleMochippa>().PlayOn();
                }

                if (TargetObj.GetComponent<PuzzleLotto>() != null)
                {
                    TargetObj.GetComponent<PuzzleLotto>().BallButtonOn();
                }

                if (TargetObj.GetComponent<CaculateRoller>() != null)
                {
                    TargetObj.GetComponent<CaculateRoller>().RollingObject();
                }
                if (TargetObj.GetComponent<PuzzleCurling>() != null)
                {
                    TargetObj.GetComponent<PuzzleCurling>().ActionOn();
                }
                if (TargetObj.GetComponent<PuzzleColorBoard>() != null)
                {
                    TargetObj.GetComponent<PuzzleColorBoard>().AddAnswer(this.gameObject.name);
                }
                if (TargetObj.GetComponent<CoinCreat>() != null)
                {
                    TargetObj.GetComponent<CoinCreat>().InstanceCoin();
                }
                if (TargetObj.GetComponent<ScailUpDown>() != null)
                {
                    TargetObj.GetComponent<ScailUpDown>().ScailUpStart();
                }
                if (TargetObj.GetComponent<PuzzleColorLazer>() != null)
                {
                    if (this.gameObject.name == "Reset")
                    {
                        TargetObj.GetComponent<PuzzleColorLazer>().PuzzleReset();
                        return;
                    }
                    else
                    {
                        // The whole name must parse as an integer: "2" selects color button 2, and
                        // any other non-numeric name throws FormatException.
                        TargetObj.GetComponent<PuzzleColorLazer>().ButtonColorOn(int.Parse(this.gameObject.name), true);
                    }

                }
                #endregion

                // Set after every completed character press, so an OnlyOne switch ignores all
                // later character entries.
                OnlyOneMoved = true;
                UpdateParticle();
            }
        }

        virtual protected void OnTriggerExit2D(Collider2D collider)
        {
            // Returns for boxes and characters alike, so an OnlyOne switch keeps its pressed
            // position and target state permanently.
            if (OnlyOne)
                return;

            // Only some targets get a release signal here; when no player is left on the switch,
            // the player's release signals follow below.
            if (collider.gameObject.tag == "BOX")
            {
                isBoxDown = false;

                // A box leaving while a character remains changes nothing; the character still
                // holds the switch.
                if (isPlayerDown == false)
                {
                    ButtonUpOn = true;
                    ButtonDownOn = false;

                    #region OnBoxOut
                    if (TargetObj.GetComponent<MovingPlatform>() != null)
                    {
                        TargetObj.GetComponent<MovingPlatform>().SetMovementAuthorization(StartSwitchOn);
                    }
                    if (TargetObj.GetComponent<Jumper>() != null)
                    {
                        TargetObj.GetComponent<BoxCollider2D>().enabled = StartSwitchOn;
                        if (TargetObj.GetComponent<Jumper>() != null)
                            TargetObj.GetComponent<Animator>().enabled = StartSwitchOn;
                    }
                    if (TargetObj.GetComponent<AutoRotate>() != null)
                    {
                        TargetObj.GetComponent<AutoRotate>().ScriptOn(StartSwitchOn);
                    }
                    #endregion

                    UpdateParticle();
                }
            }

            Character character = collider.gameObject.GetComponent<Character>();

            // A collider that is neither a Character nor a box returns here, as does a box while a
            // character still holds the switch. Any Character continues, whatever its element, and
            // clears isPlayerDown.
            if (character == null && (collider.gameObject.tag != "BOX" || isPlayerDown))
                return;

            //player 컴포넌트가 떨어졌을때
            isPlayerDown = false;
             // The release animation and signals happen only when no box remains on the switch.
             if (isBoxDown == false)
            {
                ButtonUpOn = true;
                ButtonDownOn = false;

                #region OnPlayerOut
                // Only these targets get their idle state back; press-only targets such as
                // PuzzlePiano, CoinCreat or PuzzleLotto have no release call.
                if (TargetObj.GetComponent<SoapMixer>() != null)
                {
                    TargetObj.GetComponent<SoapMixer>().MixerOn = StartSwitchOn;
                }
                if (TargetObj.GetComponent<WaterPump>() != null)
                {
                    TargetObj.GetComponent<WaterPump>().WaterOn = StartSwitchOn;
                    // A WaterPump target must also carry a SoundClip, or this call throws.
                    TargetObj.GetComponent<SoundClip>().SetSoundOff();
                }

                if (TargetObj.GetComponent<MovingPlatform>() != null)
                {
                    TargetObj.GetComponent<MovingPlatform>().SetMovementAuthorization(StartSwitchOn);
                }
                if (TargetObj.GetComponent<Jumper>() != null)
                {
                    TargetObj.GetComponent<BoxCollider2D>().enabled = StartSwitchOn;
                    if (TargetObj.GetComponent<Jumper>() != null)
                        TargetObj.GetComponent<Animator>().enabled = StartSwitchOn;
                }
                if (TargetObj.GetComponent<PuzzleTimerStoper>() != null)
                {
                    TargetObj.GetComponent<PuzzleTimerStoper>().TimerOn(false);
                }
                if (TargetObj.GetComponent<PuzzleClock>() != null)
                {
                    TargetObj.GetComponent<PuzzleClock>().CanAction(StartSwitchOn);
                }
                if (TargetObj.GetComponent<AutoRotate>() != null)
                {
                    TargetObj.GetComponent<AutoRotate>().ScriptOn(StartSwitchOn);
                }
                if (TargetObj.GetComponent<PuzzleCurling>() != null)
                {
                    TargetObj.GetComponent<PuzzleCurling>().ActionOff();
                }
                #endregion

                UpdateParticle();
            }
        }
  
        /// <summary>
        /// Only ever activates particles: when StartSwitchOn is true every entry is set active, and
        /// otherwise nothing changes, so the result never depends on press state. Entries must be
        /// non-null.
        /// </summary>
        void UpdateParticle()
        {
            if(g_Particles != null)
            {
                if(StartSwitchOn)
                {
                    for(int i = 0;i < g_Particles.Length; ++i)
                    {
                        g_Particles[i].SetActive(StartSwitchOn);
                    }
                }
            }
        }
    }

}

/*
 * Runs three handheld-style minigames inside a trigger zone. When a Player-tagged collider enters,
 * the zone caches that character's components, and if a stage is selected (GameoModeOn sets one)
 * it also sets GameStart. While GameStart is set, Update freezes the character every frame and
 * advances the selected stage. Each stage is a per-frame state machine on GamePlayMode: Start
 * waits for the action button, Gamming runs the game, End shows the loss panel until the button
 * restarts play, and Clear records the win. All three stages share _Player, Gameover,
 * GameOverDelay and the loop counters i and j, and they show one status panel at a time through
 * PanelOnOff. Every Clear branch sets GameStart to false and starts Game_Clear, which shows the
 * stage's reward, lets its platform move and sets the mode back to Off.
 */
using System.Collections;
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine {
    public class PuzzleGameboy : MonoBehaviour {
        public Mode GameMode;
        public GamePlay GamePlayMode;

        /// <summary>
        /// Screen roots indexed by stage in reverse order: Update shows 0 for Stage3, 1 for Stage2
        /// and 2 for Stage1, and hides all of them when the mode is Off.
        /// </summary>
        [Header("Panel")] public GameObject[] GamePanel = new GameObject[3];
        /// <summary>
        /// Status panels that PanelOnOff switches in blocks of four (Start, Gamming, End, Clear):
        /// Stage3 uses 0 to 3, Stage2 uses 4 to 7 and Stage1 uses 8 to 11.
        /// </summary>
        public GameObject[] GameoModePanel = new GameObject[4];

        #region Stage01 및 Stage03 변수
        [Header("Stage3")]
        public GameObject Player;
        public GameObject Enemy;
        public GameObject Bos;
        public Transform StartPos;
        public Transform EnemyPos;
        public Transform BosPos;
        /// <summary>
        /// The single boss instance; it is created once, then only hidden and shown again.
        /// </summary>
        private GameObject _Bos;
        /// <summary>
        /// Seconds until the next enemy spawn attempt; because it starts at 0, the first enemy
        /// spawns on the first Gamming frame.
        /// </summary>
        private float EnemyRespwanDelay;
        /// <summary>
        /// Kills still needed before the boss appears; DestroyEnemy lowers it by one and End sets
        /// it back to 30.
        /// </summary>
        private int BosSpwanCondition = 30;
        /// <summary>
        /// Seconds between a game over and the switch to End; all stages share it, and it is
        /// refilled to 1.5 each time it runs out.
        /// </summary>
        private float GameOverDelay = 1.5f;
        /// <summary>
        /// Pool of up to five Stage3 enemies; each slot is filled once by Instantiate and later
        /// reused by reactivating it.
        /// </summary>
        private GameObject[] _Enemy = new GameObject[5];
        #endregion
        #region Stage02 변수
        [Header("Stage2")]
        public GameObject Stage2Player;
        public GameObject Stage2RoadLine;
        /// <summary>
        /// Pool of four road lines; RoadScail holds each slot's current scale, which grows by 0.5
        /// per second and is reset to 0 when the slot is reused.
        /// </summary>
        private GameObject[] _Stage2RoadLine = new GameObject[4];
        private float[] RoadScail = new float[4];
        public Transform Stage2StartPos;
        /// <summary>
        /// Seconds until the next road line; the first comes 0.5 s into play and later ones every 1
        /// s.
        /// </summary>
        private float RoadInstanceDelay = 0.5f;
        /// <summary>
        /// Seconds of ordinary road lines left before the boss pattern starts; it also sets how
        /// many attack children each line gets.
        /// </summary>
        private float BossStartTime = 30f;
        /// <summary>
        /// Index of the first child in the two-child gap that the next boss line leaves open; it
        /// advances by 2 from 0, and a value above 16 means the boss pattern is over.
        /// </summary>
        private int BossAttackType;
        #endregion

        #region Stage01 변수
        [Header("Stage1")]
        public GameObject Stage1Player;
        public Transform Stage1StartPos;
        public GameObject Gasoline;
        public GameObject GasolineBar;
        /// <summary>
        /// Public flag; when another component sets it, the next Gamming frame moves the gasoline
        /// pickup to a new random spot and clears the flag.
        /// </summary>
        public bool GasolineGet;
        /// <summary>
        /// Current fuel: it starts at 50, drains 3 per second during play, gains 30 per
        /// GetGasolinePlaus call and is reset to 50 on End.
        /// </summary>
        private float GetGasoline = 50f;
        /// <summary>
        /// Stage1 is cleared once the fuel goes above this value.
        /// </summary>
        private float MaxGasoline = 300f;
        private GameObject _Gasoline;
        #endregion
        #region Ect 변수
        [Header("Ect")]
        public MovingPlatform[] _MovingPlatform = new MovingPlatform[3];
        public Transform[] _CameraOtherPosMoved = new Transform[3];
        /// <summary>
        /// Clear flags for Stage1, Stage2 and Stage3 at indices 0, 1 and 2; Game_Clear uses the
        /// same index to pick the entry in _MovingPlatform and _CameraOtherPosMoved.
        /// </summary>
        private bool[] GameClear = new bool[3];

        [Header("Sound")]
        public AudioClip[] _AudioClip = new AudioClip[11];    // 오디오 클립 어레이
        public CameraOtherPosMoved GamePanelPos;                    // 게임 화면 제어
        /// <summary>
        /// OnTriggerEnter2D sets this when a stage is selected, and winning a stage clears it;
        /// Update uses it to choose between running the stage and only showing its panels.
        /// </summary>
        private bool GameStart;
        private bool Gameover;
        /// <summary>
        /// Makes sure the Stage3 boss is instantiated only once; End does not reset it, so a
        /// restart reuses _Bos.
        /// </summary>
        private bool BossInstance;
        /// <summary>
        /// The minigame's own player object, shared by all three stages; it stays null until the
        /// first Gamming frame spawns it, and Clear sets it back to null.
        /// </summary>
        private GameObject _Player;
        protected Character _character;
        public InputManager _inputManager;
        protected MMStateMachine<CharacterStates.MovementStates> _MovementStates;
        protected CorgiController _controller;
        protected CharacterHorizontalMovement _movement;
        #endregion
        /// <summary>
        /// Loop counters shared by every method here; PanelOnOff also writes i, so it must not be
        /// called from inside a loop over i.
        /// </summary>
        private int i, j;

        public enum Mode {
            Off,                    // 미션 끔
            Stage1,
            Stage2,
            Stage3
        }
        public enum GamePlay {
            Start,
            Gamming,
            End,
            Clear
        }
        private void Start() {
        }

        private void Update() {
            // If the selected stage's GameClear flag is already set, no branch here matches, so
            // nothing runs for it while GameStart stays true.
            if (GameStart) {
                // 게임 초기화
                if (!GameClear[0] && GameMode == Mode.Stage1) {
                    // GameReady runs first on every frame, so the character stays frozen for as
                    // long as the stage runs; Game_Clear unfreezes it after a win.
                    GameReady();
                    Stage01();
                }
                else if (!GameClear[1] && GameMode == Mode.Stage2) {
                    GameReady();
                    Stage02();
                }
                else if (!GameClear[2] && GameMode == Mode.Stage3) {
                    GameReady();
                    Stage03();
                }
            }
            else {
                // With no stage running, only the selected stage's screen is shown, with its Start
                // or Clear panel depending on GameClear.
                if (GameMode == Mode.Off) {
                    for (i = 0; i < GamePanel.Length; i++) {
                        GamePanel[i].SetActive(false);
                    }
                }
                else if (GameMode == Mode.Stage1) {
                    GamePanel[2].SetActive(true);

                    if (!GameClear[0]) {
                        PanelOnOff(8);
                    }
                    else if (GameClear[0]) {
                        PanelOnOff(11);
                    }
                }
                else if (GameMode == Mode.Stage2) {
                    GamePanel[1].SetActive(true);
                    if (!GameClear[1]) {
                        PanelOnOff(4);
                    }
                    else if (GameClear[1]) {
                        PanelOnOff(7);
                    }
                }
                else if (GameMode == Mode.Stage3) {
                    GamePanel[0].SetActive(true);

                    if (!GameClear[2]) {
                        PanelOnOff(0);
                    }
                    else if (GameClear[2]) {
                        PanelOnOff(3);
                    }
                }
            }
        }

        // 게임 레디 아무것도 못함
        void GameReady() {
            // Called on every frame while a stage runs, not only once at the start.
            _character.Freeze();
        }

        // 게임 클리어
        IEnumerator Game_Clear(int temp) {
            // Timeline after a clear: wait 1 s, point GamePanelPos at _CameraOtherPosMoved[temp]
            // and let _MovingPlatform[temp] move, point it back at the character after 3 s,
            // unfreeze the character 1 s later, and reset to Off and Start after 5 more s, about
            // 10 s in all.
            yield return new WaitForSeconds(1.0f);
            GamePanelPos.StartCoroutine(GamePanelPos.TargetSwiching(_CameraOtherPosMoved[temp]));
            _MovingPlatform[temp].SetMovementAuthorization(true);
            yield return new WaitForSeconds(3.0f);
            GamePanelPos.StartCoroutine(GamePanelPos.TargetSwiching(_character.transform));
            yield return new WaitForSeconds(1.0f);
            _character.UnFreeze();
            yield return new WaitForSeconds(5.0f);
            // Mode Off makes Update hide every screen, and Start means the next selected stage
            // opens on its Start panel.
            GameMode = Mode.Off;
            GamePlayMode = GamePlay.Start;
        }

        #region Stage01
        void Stage01() {      // 1클리어
            // Start: panel 8 stays up until the action button is pressed, which starts play and
            // plays clip 0.
            if (GamePlayMode == GamePlay.Start) {
                PanelOnOff(8);
                if (_inputManager.ActionButton.State.CurrentState == MMInput.ButtonStates.ButtonPressed) {
                    GamePlayMode = GamePlay.Gamming;
                    GetComponent<SoundClip>()._AudioClip = _AudioClip[0];
                    GetComponent<SoundClip>().GameBoySoundOn();
                }
            }

            else if (GamePlayMode == GamePlay.Gamming) {
                PanelOnOff(9);

                // The bar width is fuel over 300, so 150 fuel gives a scale of 0.5; the bar is
                // drawn before the clear check, so on the last frame it can be wider than full.
                GasolineBar.transform.localScale = new Vector3(GetGasoline / 300f, 1f, 1f);

                // Worked case: starting from 50, nine pickups add 270 for a total of 320, which
                // clears only if less than 20 fuel (under about 6.7 s of drain) has been lost by
                // then.
                if (GetGasoline > MaxGasoline) {      // 스테이지 클리어
                    GamePlayMode = GamePlay.Clear;
                    return;
                }
                // The player is spawned on the first Gamming frame; after that its _GameOver flag
                // is checked each frame to start the game-over countdown.
                if (_Player == null) {
                    _Player = Instantiate(Stage1Player, Stage1StartPos.position, Quaternion.identity);
                }
                else if (_Player != null && _Player.GetComponent<GameBoyPlayer>()._GameOver) {
                    Gameover = true;
                }

                // The player is hidden at once, but End is entered only after GameOverDelay's 1.5
                // s have run out, and clip 2 plays then.
                if (Gameover) {
                    if (_Player != null) {
                        _Player.SetActive(false);
                    }
                    GameOverDelay -= Time.deltaTime;
                    if (GameOverDelay < 0) {
                        GameOverDelay = 1.5f;
                        GamePlayMode = GamePlay.End;
                        GetComponent<SoundClip>()._AudioClip = _AudioClip[2];
                        GetComponent<SoundClip>().GameBoySoundOn();
                    }
                }

                // The pickup is created once, at a random point with x from 2.65 to 3.9 and y
                // between -7 and -6.02; after that it is only moved.
                if (_Gasoline == null) {
                    float x = Random.Range(2.65f, 3.9f);
                    float y = Random.Range(-6.02f, -7f);
                    _Gasoline = Instantiate(Gasoline, new Vector2(x, y), Quaternion.identity);
                }
                else {
                    // A hidden pickup, as End leaves it, is shown again at a new random spot.
                    if (!_Gasoline.activeSelf) {
                        _Gasoline.SetActive(true);
                        float x = Random.Range(2.65f, 3.9f);
                        float y = Random.Range(-6.02f, -7f);
                        _Gasoline.transform.position = new Vector2(x, y);
                    }
                    if (GasolineGet) {
                        GasolineGet = false;
                        float x = Random.Range(2.65f, 3.9f);
                        float y = Random.Range(-6.02f, -7f);
                        _Gasoline.transform.position = new Vector2(x, y);
                    }
                }
                // Drain of 3 per second, so each 30-fuel pickup covers 10 s of play.
                GetGasoline -= Time.deltaTime * 3f;
            }

            else if (GamePlayMode == GamePlay.End) {
                // End runs every frame until the button is pressed; fuel and pickup are reset
                // here, and the pickup reappears on the first Gamming frame after the restart.
                PanelOnOff(10);
                GetGasoline = 50;
                if (_Gasoline != null) {
                    _Gasoline.SetActive(false);
                }
                // The restart reuses the existing _Player, so End depends on Gamming having
                // spawned it; each restart also raises the shared RestartGamboyCount.
                if (_inputManager.ActionButton.State.CurrentState == MMInput.ButtonStates.ButtonPressed) {
                    GamePlayMode = GamePlay.Gamming;
                    _Player.GetComponent<GameBoyPlayer>()._GameOver = false;
                    Gameover = false;
                    _Gasoline.SetActive(false);
                    _Player.SetActive(true);
                    _Player.transform.position = Stage1StartPos.position;
                    _Player.GetComponent<GameBoyPlayer>().Stage1RestartDir();
                    GetComponent<SoundClip>()._AudioClip = _AudioClip[0];
                    GetComponent<SoundClip>().GameBoySoundOn();
                    MultiplayManager.Instance.mProgress.data.RestartGamboyCount++;
                }
            }
            else if (GamePlayMode == GamePlay.Clear) {
                // Clear runs for a single frame: it sets GameStart to false, so Update stops
                // calling Stage01 after this.
                GetComponent<SoundClip>()._AudioClip = _AudioClip[1];
                GetComponent<SoundClip>().GameBoySoundOn();
                _Gasoline.SetActive(false);
                GameClear[0] = true;
                PanelOnOff(11);
                _Player.SetActive(false);        // inActive 하지 않으면 움직임..
                _Player = null;
                GameStart = false;
                StartCoroutine(Game_Clear(0));
            }
        }
        #endregion

        #region Stage02
        void Stage02() {              // 2클리어
            if (GamePlayMode == GamePlay.Start) {
                PanelOnOff(4);
                if (_inputManager.ActionButton.State.CurrentState == MMInput.ButtonStates.ButtonPressed) {
                    GamePlayMode = GamePlay.Gamming;
                    GetComponent<SoundClip>()._AudioClip = _AudioClip[0];
                    GetComponent<SoundClip>().GameBoySoundOn();
                }

                // Road scales are held at zero while the Start panel waits.
                for (i = 0; i < RoadScail.Length; i++) {
                    RoadScail[i] = 0f;
                }
            }

            else if (GamePlayMode == GamePlay.Gamming) {
                PanelOnOff(5);
                // Counts down 30 s of ordinary lines before the boss pattern; Start does not reset
                // it, only End does.
                BossStartTime -= Time.deltaTime;

                if (_Player == null) {
                    _Player = Instantiate(Stage2Player, Stage2StartPos.position, Quaternion.identity);
                }
                else if (_Player != null && _Player.GetComponent<GameBoyPlayer>()._GameOver) {
                    Gameover = true;
                }
                if (Gameover) {
                    GameOverDelay -= Time.deltaTime;

                    if (_Player != null) {
                        _Player.SetActive(false);
                    }

                    if (GameOverDelay < 0) {
                        GameOverDelay = 1.5f;
                        GamePlayMode = GamePlay.End;
                        GetComponent<SoundClip>()._AudioClip = _AudioClip[2];
                        GetComponent<SoundClip>().GameBoySoundOn();
                    }
                }


                RoadInstanceDelay -= Time.deltaTime;

                // Every slot's scale grows by 0.5 per second whether or not its line is shown, but
                // the scale is only applied to active lines; for example, a line reused 1.2 s ago
                // has scale 0.6.
                for (i = 0; i < _Stage2RoadLine.Length; i++) {
                    RoadScail[i] += Time.deltaTime / 2;
                    if (_Stage2RoadLine[i] != null && _Stage2RoadLine[i].activeSelf) {
                        _Stage2RoadLine[i].transform.localScale = new Vector2(RoadScail[i], RoadScail[i]);
                    }
                }

                if (BossStartTime > 0) {
                    // Each tick, every 1 s, shows at most one line, in the first slot that is
                    // empty or inactive, and plays clip 10 even when all four slots are busy.
                    if (RoadInstanceDelay < 0) {
                        RoadInstanceDelay = 1.0f;

                        for (i = 0; i < _Stage2RoadLine.Length; i++) {       // 최대 배열
                            if (_Stage2RoadLine[i] == null) {
                                RoadScail[i] = 0f;
                                _Stage2RoadLine[i] = Instantiate(Stage2RoadLine, Stage2StartPos.position, Quaternion.identity);
                                _Stage2RoadLine[i].name = "EnemyLine";
                                // GetComponentsInChildren includes the line's own transform, so
                                // this loop also deactivates the root; the SetActive(true) below
                                // turns the root back on while every child except Killer stays
                                // off.
                                Transform[] _Temp = _Stage2RoadLine[i].GetComponentsInChildren<Transform>();
                                foreach (Transform a in _Temp) {
                                    if (a.gameObject.name != "Killer") {
                                        a.gameObject.SetActive(false);
                                    }
                                }
                                _Stage2RoadLine[i].SetActive(true);
                                // The attack count is 12 minus a quarter of the remaining time,
                                // rounded up: with 28 s left the loop runs 5 times, with 2 s left
                                // 12 times. Each pick is a random child named 0 to 17, and picks
                                // can repeat, so fewer distinct attacks may appear.
                                for (j = 0; j < 12f - (BossStartTime / 4f); j++) {             // 앞 시간에 따라서 공격 난이도 조절
                                    int _Attack = Random.Range(0, 18);
                                    _Stage2RoadLine[i].transform.Find("" + _Attack).gameObject.SetActive(true);
                                }
                                break;
                            }
                            else {
                                if (!_Stage2RoadLine[i].activeSelf) {
                                    RoadScail[i] = 0f;
                                    // Passing true includes inactive children, so every non-Killer
                                    // child and the root are switched off before new attacks are
                                    // chosen.
                                    Transform[] _Temp = _Stage2RoadLine[i].GetComponentsInChildren<Transform>(true);
                                    foreach (Transform a in _Temp) {
                                        if (a.gameObject.name != "Killer") {
                                            a.gameObject.SetActive(false);
                                        }
                                    }
                                    _Stage2RoadLine[i].SetActive(true);
                                    for (j = 0; j < 12f - (BossStartTime / 4f); j++) {             // 앞 시간에 따라서 공격 난이도 조절
                                        int _Attack = Random.Range(0, 18);
                                        _Stage2RoadLine[i].transform.Find("" + _Attack).gameObject.SetActive(true);
                                    }
                                    break;
                                }
                            }
                        }
                        GetComponent<SoundClip>()._AudioClip = _AudioClip[10];
                        GetComponent<SoundClip>().GameBoySoundOn();
                    }
                }
                else {
                    // Boss phase: nine lines leave gaps at children (0,1), (2,3) up to (16,17);
                    // after the ninth, BossAttackType is 18 and the next frame switches to Clear.
                    if (BossAttackType > 16) {
                        GamePlayMode = GamePlay.Clear;
                    }
                    else {
                        if (RoadInstanceDelay < 0) {
                            RoadInstanceDelay = 1f;

                            for (i = 0; i < _Stage2RoadLine.Length; i++) {   // i => 최대 배열
                                if (!_Stage2RoadLine[i].activeSelf) {
                                    RoadScail[i] = 0f;
                                    // Only slots that already exist are reused here; every direct
                                    // child, Killer included, is switched on, then only the
                                    // current pair is switched off to leave the gap.
                                    int Length = _Stage2RoadLine[i].transform.childCount;
                                    for (j = 0; j < Length; j++) {
                                        Transform child = _Stage2RoadLine[i].transform.GetChild(j);
                                        child.gameObject.SetActive(true);
                                    }
                                    _Stage2RoadLine[i].SetActive(true);
                                    if (BossAttackType < 18) {
                                        int _Temp = BossAttackType + 1;
                                        _Stage2RoadLine[i].transform.Find("" + BossAttackType).gameObject.SetActive(false);
                                        _Stage2RoadLine[i].transform.Find("" + _Temp).gameObject.SetActive(false);
                                        BossAttackType += 2;
                                    }
                                    break;
                                }
                            }
                            GetComponent<SoundClip>()._AudioClip = _AudioClip[10];
                            GetComponent<SoundClip>().GameBoySoundOn();
                        }
                    }

                }
            }

            else if (GamePlayMode == GamePlay.End) {
                // End resets the timers and hides every line along with its attacks, so a restart
                // begins a fresh 30 s run.
                BossStartTime = 30f;
                BossAttackType = 0;
                PanelOnOff(6);
                RoadInstanceDelay = 1.0f;
                for (i = 0; i < _Stage2RoadLine.Length; i++) {       // 최대 배열
                    if (_Stage2RoadLine[i] != null) {
                        _Stage2RoadLine[i].SetActive(false);
                        _Stage2RoadLine[i].transform.localScale = new Vector2(0, 0);
                        Transform[] _Temp = _Stage2RoadLine[i].GetComponentsInChildren<Transform>(true);
                        foreach (Transform a in _Temp) {
                            if (a.gameObject.name != "Killer") {
                                a.gameObject.SetActive(false);
                            }
                        }
                    }
                }
                // Besides counting the restart, Stage2's restart also calls UnlockAchievement.
                if (_inputManager.ActionButton.State.CurrentState == MMInput.ButtonStates.ButtonPressed) {
                    GamePlayMode = GamePlay.Gamming;
                    _Player.GetComponent<GameBoyPlayer>()._GameOver = false;
                    Gameover = false;

                    _Player.SetActive(true);
                    _Player.transform.position = Stage2StartPos.position;
                    GetComponent<SoundClip>()._AudioClip = _AudioClip[0];
                    GetComponent<SoundClip>().GameBoySoundOn();
                    MultiplayManager.Instance.mProgress.data.RestartGamboyCount++;
                    MultiplayManager.Instance.UnlockAchievement();
                }
            }

            else if (GamePlayMode == GamePlay.Clear) {
                GetComponent<SoundClip>()._AudioClip = _AudioClip[1];
                GetComponent<SoundClip>().GameBoySoundOn();
                GameClear[1] = true;
                // Clear destroys all road lines, unlike End, which only hides them.
                for (i = 0; i < _Stage2RoadLine.Length; i++) {       // 최대 배열
                    Destroy(_Stage2RoadLine[i]);
                }
                _Player.SetActive(false);        // inActive 하지 않으면 움직임..
                _Player = null;
                PanelOnOff(7);
                GameStart = false;
                StartCoroutine(Game_Clear(1));
            }
        }
        #endregion

        #region Stage03
        void Stage03() {              // 3클리어
            if (GamePlayMode == GamePlay.Start) {
                PanelOnOff(0);
                if (_inputManager.ActionButton.State.CurrentState == MMInput.ButtonStates.ButtonPressed) {
                    GamePlayMode = GamePlay.Gamming;
                    GetComponent<SoundClip>()._AudioClip = _AudioClip[0];
                    GetComponent<SoundClip>().GameBoySoundOn();
                }
            }

            else if (GamePlayMode == GamePlay.Gamming) {
                PanelOnOff(1);
                if (_Player == null) {
                    _Player = Instantiate(Player, StartPos.position, Quaternion.identity);
                }
                else if (_Player != null && _Player.GetComponent<GameBoyPlayer>()._GameOver) {
                    Gameover = true;
                }
                if (Gameover) {
                    if (_Player != null) {
                        _Player.SetActive(false);
                    }
                    GameOverDelay -= Time.deltaTime;
                    if (GameOverDelay < 0) {
                        GameOverDelay = 1.5f;
                        GamePlayMode = GamePlay.End;
                        GetComponent<SoundClip>()._AudioClip = _AudioClip[2];
                        GetComponent<SoundClip>().GameBoySoundOn();
                    }
                }

                // The ordinary phase lasts until 30 kills have been reported through DestroyEnemy.
                if (BosSpwanCondition > 0) {
                    EnemyRespwanDelay -= Time.deltaTime;
                    if (EnemyRespwanDelay < 0) {
                        // The next attempt comes after a random 0.5 to 2 s; each attempt fills the
                        // first empty or inactive slot of the five, and nothing spawns when all
                        // five are active.
                        EnemyRespwanDelay = Random.Range(0.5f, 2f);

                        for (i = 0; i < _Enemy.Length; i++) {       // 최대 배열
                            if (_Enemy[i] == null) {
                                int _Mode = Random.Range(0, 2);                         // 무작위로 에너미 모드 생성
                                float _Pos = Random.Range(2.63f, 3.9f);                         // 무작위로 미션을 에너미 위치 설정
                                // Enemies appear at a random x from 2.63 to 3.9, at EnemyPos's
                                // height, in mode 0 or 1.
                                _Enemy[i] = Instantiate(Enemy, new Vector2(_Pos, EnemyPos.position.y), Quaternion.identity);
                                _Enemy[i].GetComponent<GameBoyEnemy>().GameModeSelect(_Mode);
                                _Enemy[i].gameObject.name = "Enemy";
                                break;
                            }
                            else {
                                if (!_Enemy[i].activeSelf) {
                                    _Enemy[i].SetActive(true);
                                    int _Mode = Random.Range(0, 2);                         // 무작위로 에너미 모드 생성
                                    float _Pos = Random.Range(2.63f, 3.9f);                         // 무작위로 미션을 에너미 위치 설정
                                    _Enemy[i].transform.position = new Vector2(_Pos, EnemyPos.position.y);
                                    _Enemy[i].GetComponent<GameBoyEnemy>().GameModeSelect(_Mode);
                                    break;
                                }
                            }
                        }
                    }
                }
                else {
                    // BossInstance keeps the boss from being instantiated more than once; the boss
                    // hidden by a game over comes back instead.
                    if (!BossInstance) {
                        _Bos = Instantiate(Bos, BosPos.position, Quaternion.identity);
                        BossInstance = true;
                    }
                    else if (!_Bos.activeSelf) {
                        _Bos.SetActive(true);
                    }
                }
            }
            else if (GamePlayMode == GamePlay.End) {
                // End hides every enemy and the boss, resets the boss and restores the 30 required
                // kills; setting EnemyRespwanDelay to 0 makes an enemy spawn on the first frame
                // after the restart.
                PanelOnOff(2);
                for (i = 0; i < _Enemy.Length; i++) {       // 최대 배열
                    if (_Enemy[i] != null) {
                        _Enemy[i].SetActive(false);
                    }
                }
                if (_Bos != null) {
                    _Bos.SetActive(false);
                    _Bos.GetComponent<GameBoyEnemy>().BossReset();
                }

                BosSpwanCondition = 30;
                EnemyRespwanDelay = 0;

                if (_inputManager.ActionButton.State.CurrentState == MMInput.ButtonStates.ButtonPressed) {
                    GamePlayMode = GamePlay.Gamming;
                    _Player.GetComponent<GameBoyPlayer>()._GameOver = false;
                    Gameover = false;

                    _Player.SetActive(true);
                    _Player.transform.position = StartPos.position;
                    GetComponent<SoundClip>()._AudioClip = _AudioClip[0];
                    GetComponent<SoundClip>().GameBoySoundOn();
                    MultiplayManager.Instance.mProgress.data.RestartGamboyCount++;
                }
            }
            else if (GamePlayMode == GamePlay.Clear) {
                // Stage03's Gamming branch never sets Clear itself; GamePlayMode is public, so
                // this branch runs once another component assigns Clear.
                GetComponent<SoundClip>()._AudioClip = _AudioClip[1];
                GetComponent<SoundClip>().GameBoySoundOn();
                _Player.SetActive(false);        // inActive 하지 않으면 움직임..
                _Player = null;
                GameClear[2] = true;
                PanelOnOff(3);
                GameStart = false;
                StartCoroutine(Game_Clear(2));
            }
        }
        #endregion

        public void DestroyEnemy() {
            // Counts one kill toward the 30 needed for the boss; values below 0 still keep the
            // boss phase.
            BosSpwanCondition -= 1;
        }
        public void GetGasolinePlaus() {
            // Adds 30 fuel with no upper limit, which is what lets the value pass MaxGasoline and
            // clear Stage1; plays clip 9.
            GetGasoline += 30;
            GetComponent<SoundClip>()._AudioClip = _AudioClip[9];
            GetComponent<SoundClip>().GameBoySoundOn();
        }

        public void GameoModeOn(int temp) {
            // Maps 0, 1 and 2 to Stage1, Stage2 and Stage3, and any other value leaves GameMode
            // unchanged; it must run before the player enters the trigger, or GameStart is not
            // set.
            if (temp == 0) {
                GameMode = Mode.Stage1;
            }
            else if (temp == 1) {
                GameMode = Mode.Stage2;
            }
            else if (temp == 2) {
                GameMode = Mode.Stage3;
            }
        }

        void PanelOnOff(int temp) {
            // Hides every status panel so that only index temp stays visible.
            for (i = 0; i < GameoModePanel.Length; i++) {
                GameoModePanel[i].SetActive(false);
            }
            GameoModePanel[temp].SetActive(true);
        }

        private void OnTriggerEnter2D(Collider2D collision) {
            if (collision == null) {
                 return;
            }
            if (collision.tag == "Player") {
                if (GameMode != Mode.Off) {
                    GameStart = true;
                }
                // Components are cached even when the mode is Off; GameReady and every stage use
                // _character and _inputManager from here, so no stage can run before this has
                // happened.
                _controller = collision.gameObject.GetComponent<CorgiController>();
                _movement = collision.gameObject.GetComponent<CharacterHorizontalMovement>();
                _character = collision.gameObject.GetComponent<Character>();
                _inputManager = _character.LinkedInputManager;
                _MovementStates = _character.MovementState;
            }
        }
    }

}

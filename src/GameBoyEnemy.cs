using UnityEngine;
using MoreMountains.CorgiEngine;

/// <summary>
/// A foe of PuzzleGameboy's stage 3, coming down the screen. The hero rams it: a hit enemy counts
/// towards the boss and hides for reuse; the boss takes BossHp hits, and its defeat clears the
/// stage.
/// </summary>
public class GameBoyEnemy : MonoBehaviour
{
    public bool Boss;
    public int BossHp = 10;
    public float Speed = 1f;
    /// the sideways range of the zigzag mode
    public float MinX = 2.63f, MaxX = 3.9f;

    int _mode;
    int _hp;
    float _sideways = 1f;
    Vector3 _bossStart;
    PuzzleGameboy _puzzleGameboy;

    void Awake()
    {
        _hp = BossHp;
        _bossStart = transform.position;
    }

    void Start()
    {
        _puzzleGameboy = FindObjectOfType<PuzzleGameboy>();
    }

    /// <summary>
    /// 0 comes straight down, 1 zigzags between MinX and MaxX on the way.
    /// </summary>
    public void GameModeSelect(int mode)
    {
        _mode = mode;
    }

    /// <summary>
    /// The boss gets its hits back and returns to where it appeared.
    /// </summary>
    public void BossReset()
    {
        _hp = BossHp;
        transform.position = _bossStart;
    }

    void Update()
    {
        if (Boss)
        {
            return;
        }
        Vector3 move = Vector3.down * Speed;
        if (_mode == 1)
        {
            if (transform.position.x >= MaxX) _sideways = -1f;
            else if (transform.position.x <= MinX) _sideways = 1f;
            move.x = _sideways * Speed;
        }
        transform.Translate(move * Time.deltaTime, Space.World);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision == null || collision.GetComponent<GameBoyPlayer>() == null)
        {
            return;
        }
        if (!Boss)
        {
            _puzzleGameboy.DestroyEnemy();
            gameObject.SetActive(false);
            return;
        }
        _hp--;
        if (_hp <= 0)
        {
            gameObject.SetActive(false);
            _puzzleGameboy.GamePlayMode = PuzzleGameboy.GamePlay.Clear;
        }
    }
}

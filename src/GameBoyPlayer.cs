using UnityEngine;
using MoreMountains.CorgiEngine;

/// <summary>
/// The hero of PuzzleGameboy's mini-games, steered with the primary movement input. Touching a
/// killer (tag "Enemy") ends the game; touching the fuel (tag "Gasoline") refuels stage 1.
/// </summary>
public class GameBoyPlayer : MonoBehaviour
{
    public float Speed = 2f;
    /// set when a killer was touched; PuzzleGameboy clears it on a retry
    public bool _GameOver;

    Vector2 _direction;
    InputManager _inputManager;
    PuzzleGameboy _puzzleGameboy;

    void Start()
    {
        _inputManager = FindObjectOfType<InputManager>();
        _puzzleGameboy = FindObjectOfType<PuzzleGameboy>();
    }

    /// <summary>
    /// The stage 1 car keeps going the way it was last steered; a retry starts it still.
    /// </summary>
    public void Stage1RestartDir()
    {
        _direction = Vector2.zero;
    }

    void Update()
    {
        if (_GameOver || _inputManager == null)
        {
            return;
        }
        if (_inputManager.PrimaryMovement != Vector2.zero)
        {
            _direction = _inputManager.PrimaryMovement.normalized;
        }
        transform.Translate(_direction * Speed * Time.deltaTime, Space.World);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision == null)
        {
            return;
        }
        if (collision.tag == "Enemy")
        {
            _GameOver = true;
        }
        else if (collision.tag == "Gasoline")
        {
            _puzzleGameboy.GasolineGet = true;
            _puzzleGameboy.GetGasolinePlaus();
        }
    }
}

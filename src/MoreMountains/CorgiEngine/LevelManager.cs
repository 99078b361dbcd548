using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Runs the level: loads other levels, kills the player and respawns it at the last checkpoint
	/// it reached, or where it started.
	/// </summary>
	public class LevelManager : Singleton<LevelManager>
	{
		public float RespawnDelay = 1f;

		protected CheckPoint _currentCheckPoint;
		protected Vector3 _startPosition;

		/// <summary>
		/// Keeps where the player starts, its respawn point until it reaches a checkpoint.
		/// </summary>
		protected virtual void Start()
		{
			foreach (Character character in FindObjectsOfType<Character>())
			{
				if (character.CharacterType == Character.CharacterTypes.Player)
				{
					_startPosition = character.transform.position;
				}
			}
		}

		public virtual void SetCurrentCheckpoint(CheckPoint newCheckPoint)
		{
			_currentCheckPoint = newCheckPoint;
		}

		public virtual void GotoLevel(string levelName)
		{
			LoadingSceneManager.LoadScene(levelName);
		}

		/// <summary>
		/// The player dies, and respawns after RespawnDelay.
		/// </summary>
		public virtual void KillPlayer(Character player)
		{
			if (player.ConditionState.CurrentState == CharacterStates.CharacterConditions.Dead)
				return;
			Health health = player.GetComponent<Health>();
			if (health != null)
			{
				health.Kill();
			}
			else
			{
				player.ConditionState.ChangeState(CharacterStates.CharacterConditions.Dead);
			}
			StartCoroutine(Respawn(player));
		}

		/// <summary>
		/// Puts the player back at the checkpoint, resets every level object through its public
		/// Initialization() (a PuzzleWaterUp's water only through that PuzzleWaterUp), and counts the
		/// death on the level's finish.
		/// </summary>
		protected virtual IEnumerator Respawn(Character player)
		{
			yield return new WaitForSeconds(RespawnDelay);
			player.transform.position = _currentCheckPoint != null ? _currentCheckPoint.transform.position : _startPosition;
			Health health = player.GetComponent<Health>();
			if (health != null)
			{
				health.Revive();
			}
			else
			{
				player.ConditionState.ChangeState(CharacterStates.CharacterConditions.Normal);
			}
			List<MonoBehaviour> heldByWater = new List<MonoBehaviour>();
			foreach (PuzzleWaterUp water in FindObjectsOfType<PuzzleWaterUp>())
			{
				heldByWater.Add(water._ScailUpDown);
			}
			foreach (MonoBehaviour behaviour in FindObjectsOfType<MonoBehaviour>())
			{
				MethodInfo initialization = behaviour.GetType().GetMethod("Initialization", BindingFlags.Public | BindingFlags.Instance, null, System.Type.EmptyTypes, null);
				if (initialization != null && !heldByWater.Contains(behaviour))
				{
					initialization.Invoke(behaviour, null);
				}
			}
			foreach (FinishLevel finish in FindObjectsOfType<FinishLevel>())
			{
				finish.SetDeathCount();
			}
		}
	}
}

/*
 * A trigger volume that puts characters into the water condition while they are inside it. On
 * entry it sets Health.OnWater, switches the condition to InWater, marks CharacterInWater as in
 * the volcano and plays its sound. On exit it clears the water flag, restores the Normal
 * condition, forces the Jumping movement state, plays the sound and gives the controller an upward
 * force of WaterExitForce. Splash is separate and spawns the entry effect at a given position.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    /// <summary>
    /// Add this class to a trigger volume to put characters touching it in the water condition while inside the volcano
    /// </summary>
    [AddComponentMenu("Corgi Engine/Environment/Volcano")]
    public class Volcano : MonoBehaviour
    {
        /// <summary>
        /// Prefab spawned by Splash; when it is left empty, Splash does nothing.
        /// </summary>
        public GameObject WaterEntryEffect;
        /// <summary>
        /// Vertical force set on the character's CorgiController when it leaves the volume.
        /// </summary>
        public float WaterExitForce = 2;
        protected int _numberOfJumpsSaved;
        
        protected virtual void OnTriggerEnter2D(Collider2D collider)
        {

            

            // Colliders without a Character are ignored.
            Character character = collider.GetComponent<Character>();

            if (character == null)
            {
                return;
            }
            // A Character entering here must also carry Health and CharacterInWater, because these
            // lookups are used without a null check.
            character.GetComponent<Health>().OnWater = true;
            character.ConditionState.ChangeState (CharacterStates.CharacterConditions.InWater);

            character.GetComponent<CharacterInWater>().InVolcano = true;

            // State changes above happen regardless; the sound only plays when the collider also
            // has CharacterJump and CorgiController.
            CharacterJump characterJump = collider.GetComponent<CharacterJump>();

            if (characterJump == null)
            {
                return;
            }

            CorgiController controller = collider.GetComponent<CorgiController>();
            if (controller == null)
            {
                return;
            }
            collider.GetComponent<CharacterInWater>().SoundOn();
            
        }

        protected virtual void OnTriggerExit2D(Collider2D collider)
        {
            

            Character character = collider.GetComponent<Character>();

            if (character == null)
            {
                return;
            }

            character.GetComponent<Health>().OnWater = false;
            character.ConditionState.ChangeState (CharacterStates.CharacterConditions.Normal);
            // Movement is forced to Jumping on exit, which matches the upward push applied at the
            // end.
            character.MovementState.ChangeState (CharacterStates.MovementStates.Jumping);


            CharacterJump characterJump = collider.GetComponent<CharacterJump>();

            if (characterJump == null)
            {
                return;
            }

            CorgiController controller = collider.GetComponent<CorgiController>();
            if (controller == null)
            {
                return;
            }
            collider.GetComponent<CharacterInWater>().SoundOn();
            // The push is applied only when both CharacterJump and CorgiController were found.
            controller.SetVerticalForce(WaterExitForce);
        }

        /// <summary>
        /// Creates the entry effect with no rotation at the given position.
        /// </summary>
        protected virtual void Splash(Vector3 splashPosition)
        {
            if (WaterEntryEffect != null)
            {
                Instantiate(WaterEntryEffect, splashPosition, Quaternion.identity);
            }
        }
    }
}

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// The states a Character's state machines can take.
	/// </summary>
	public class CharacterStates
	{
		/// the element the character carries, which elemental switches check
		public enum ElementalStates { Normal, Water, Fire }

		public enum MovementStates { Idle, Walking, Jumping, Gripping, LadderClimbing }

		public enum CharacterConditions { Normal, Frozen, Dead, InWater }
	}
}

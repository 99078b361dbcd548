using UnityEngine;

namespace MoreMountains.CorgiEngine
{	/// <summary>
	/// Add this component to an object and it will pickup a random sprite from the spritesheet it stores
	/// </summary>
	[RequireComponent(typeof(SpriteRenderer))]	
	public class RandomSprite : MonoBehaviour 
	{
		/// the collection of possible sprites to pick one from
		public Sprite[] SpriteCollection;
		
		protected SpriteRenderer _spriteRenderer;

		/// <summary>
		/// Grabs the Sprite Renderer and randomizes it
		/// </summary>
		protected virtual void Start()
		{
			_spriteRenderer=GetComponent<SpriteRenderer>();
			Randomize();
		}

		/// <summary>
		/// Picks a random sprite and applies it to the sprite renderer
		/// </summary>
		protected virtual void Randomize()
		{
			// Random.Range with ints excludes the maximum, so any index from 0 to Length-1 can
			// come up. An empty SpriteCollection throws here.
			_spriteRenderer.sprite=SpriteCollection[Random.Range(0,SpriteCollection.Length)];	
		}
	}
}

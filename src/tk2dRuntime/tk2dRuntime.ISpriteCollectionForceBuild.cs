using UnityEngine;

namespace tk2dRuntime 
{
	/// <summary>
	/// Implement this interface to ForceBuild on a per SpriteCollection basis
	/// </summary>
	public interface ISpriteCollectionForceBuild 
	{
		/// <summary>
		/// Probe if the object uses a sprite collection so the SpriteCollection can ForceBuild it.
		/// </summary>
		/// <param name="spriteCollection">
		/// A <see cref="tk2dSpriteCollectionData"/>
		/// </param>
		/// <returns>
		/// A <see cref="bool"/>
		/// </returns>
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		
		/// <summary>
		/// Force[De]Build the underlying item.
		/// </summary>
		void ForceBuild();
	}
}

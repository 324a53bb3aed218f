/*
 * Restarts every sprite animation in the assigned array from its first frame whenever PlayAni is
 * called.
 */
using UnityEngine;

namespace Game_40000108
{
	public class UINet_40000108 : MonoBehaviour 
	{

		public UISpriteAnimation[] UISprite_Anis;

		public void PlayAni() 
		{
			for (int a = 0; a < UISprite_Anis.Length; a++)
			{
				UISprite_Anis [a].ResetToBeginning ();
            }
		}
    }
}

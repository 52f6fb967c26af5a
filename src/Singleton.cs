/*
 * On first access, finds the first active scene object of type T and caches it. If none exists, it
 * logs an error and returns null.
 */
using UnityEngine;

//MonoBehaviorのデリゲートを受け取るシングルトン
public class Singleton < T > : MonoBehaviour 
	where T : MonoBehaviour
{
	//デリゲート先のオブジェクト
	static T instance;
	
	public static T Instance
	{
		get
		{
			//もしもnullなら代入
			if( instance == null )
			{
				instance = (T)FindObjectOfType( typeof(T) );
				
				//もしもデリゲート先が無かったら
				if( instance == null )
				{
					Debug.LogError( typeof(T) + "is nothing" );
				}
			}
			
			return instance;
		}
	}
}

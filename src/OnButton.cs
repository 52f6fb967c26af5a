/*
 * Forwards mouse down and mouse up on this object to sendobj as OnButtonDown and OnButtonUp
 * messages, passing this GameObject. A message is sent only when MyException.HasFlag reports that
 * state has the matching ButtonState flag.
 */
using UnityEngine;

public class OnButton  : MonoBehaviour 
{
	public GameObject sendobj;
	[HideInInspector]
	public ButtonState state;


	void Start () 
	{
	}
	
	void OnMouseDown()
	{
		if( MyException.HasFlag( state, ButtonState.OnMouseDown ) )
		{
			sendobj.SendMessage( "OnButtonDown",gameObject ,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void OnMouseUp()
	{
		if( MyException.HasFlag( state, ButtonState.OnMouseUp ) )
		{
			sendobj.SendMessage( "OnButtonUp",gameObject ,SendMessageOptions.DontRequireReceiver);
		}
	}
	

}

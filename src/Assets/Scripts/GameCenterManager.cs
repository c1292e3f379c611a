/*
 * Declares delegate types for Game Center events that take no argument or one string.
 */
using UnityEngine;

public class GameCenterManager : MonoBehaviour
{
	public delegate void GameCenterEventHandler();
	public delegate void GameCenterStringEventHandler( string param );
	public delegate void GameCenterErrorEventHandler( string error );

}

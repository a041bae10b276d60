/*
 * Holds one card cell: its 0-based number, whether it was called and daubed, and its objects.
 */
using System;

[Serializable]
public class CardData
{
	public int number;
	public System.Boolean hasNumber;
	public System.Boolean clickedPosition;
	public UnityEngine.GameObject daub;
	public UnityEngine.GameObject obj;
	public CardData()
	{
		this.hasNumber = false;
	}
}

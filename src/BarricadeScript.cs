using UnityEngine;

public class BarricadeScript : MonoBehaviour {


	public BarricadePiece[] pieces;	
	
	void Awake()
	{
		
	}
	
	/// <summary>
	/// percentage is remaining health from 0 to 1. Each 0.2 band below 0.8 throws one more piece,
	/// with the pieces of the bands above it, and at 0 or below the fifth piece (index 4) goes too,
	/// so the array needs at least 5 pieces.
	/// </summary>
	public void breakPiece(float percentage)
	{
		if(percentage <= 0)
		{
			disablePiece(4);
		}
		if(percentage < 0.2f)
		{
			disablePiece(3);
		}
		if(percentage < 0.4f)
		{
			disablePiece(2);
		}
		if(percentage < 0.6f)
		{
			disablePiece(1);
		}
		if(percentage < 0.8f)
		{
			disablePiece(0);
		}
	}
	
	private void disablePiece(int id)
	{
		if(!pieces[id].Animating)
			pieces[id].throwPiece();
	}
	
	public void resetBarrier()
	{
		for(int i = 0; i < pieces.Length; i++)
		{
			pieces[i].reset();
		}
	}
}

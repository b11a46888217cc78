/*
 * Game kinds with explicit values 0 to 3, the same numbers as the byte constants in gid.
 */
using UnityEngine;

public enum Game_Type
{
	Baduk=0,
	Poker = 1,
	Matgo = 2,
	Stand = 3,
};

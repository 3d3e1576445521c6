/*
 * Groups three door slots, a skybox material and a weather string.
 */
using UnityEngine;

public class RoomData
{
	public Door[] doors = new Door[3];
	public Material skybox;
	public string weather;
}

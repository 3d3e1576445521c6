/// <summary>
/// Which of a room's three door slots (RoomData.doors) a door stands in.
/// </summary>
public enum Direction { left, forward, right };

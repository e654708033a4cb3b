/*
 * Declares enums for movement kinds, object types numbered from zero, and tags.
 */
#region Enums

public enum MoveType{
	None, Z_path, X_path, Mind
}

public enum ObjectType{
	Player = 0,
	Enemy1,
	Gem,
	Pit1,
	Brush,
	Exit,
	Bot,
	Enemy2,
	EnemySwatter,
	Pit2,
}

public enum MyTags{
	Enemy, Player, Pit, Gem, Finish, Wall, visualObj
}


#endregion

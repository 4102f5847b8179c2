//Facebook Permission
public enum enumPermission{
	/// <summary>
	/// The values count up from 0 in declaration order, so inserting a member shifts every later
	/// value.
	/// </summary>
	public_profile,
	user_friends,
	email,
	read_friendlists,
	publish_actions,
	user_activities,
	user_birthday,
	user_likes,
	user_games_activity,
	user_groups,
	user_photos,
	user_location,
	user_actions
}

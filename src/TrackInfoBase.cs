/// <summary>
/// An analytics record that Tracker queues and uploads as JSON.
/// </summary>
public abstract class TrackInfoBase {
	public abstract JSONObject Serialize ();
}

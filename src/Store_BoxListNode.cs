/// <summary>
/// Holds one box list row: its idx, date, status and list_rarachip value.
/// </summary>
public class Store_BoxListNode {
	public long idx;
	public string list_date;
	public string list_status;
	public long list_rarachip;
}

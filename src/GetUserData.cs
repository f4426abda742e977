/*
 * Holds a request string, an id and a table name that defaults to cricketiq.
 */
using UnityEngine;

public class GetUserData
{
	public string request;
	public string fbId;
	public string tableName = "cricketiq";
}

/*
 * Plain data record with five public fields describing one chat message, and no behavior.
 */
using UnityEngine;
using System;

public class ChatVO {
	public string name;
	public string content;
	public DateTime time;
	public bool isMySend;
	public ChatType chatType;
}

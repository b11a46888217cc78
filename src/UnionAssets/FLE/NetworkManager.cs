/*
 * Declares two callback delegates: one parameterless, one receiving a CEvent.
 */
using UnityEngine;
using UnionAssets.FLE;

namespace UnionAssets.FLE
{
	public delegate void EventHandlerFunction ();
	public delegate void DataEventHandlerFunction (CEvent e);
}

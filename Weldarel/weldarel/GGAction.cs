/*
 * Base for queued actions: execute starts the work and isDone reports completion.
 */
using UnityEngine;

namespace weldarel
{
	public abstract class GGAction
	{
		public bool isDone;

		public bool isStart;

		public abstract void execute();
	}
}

/*
 * Holds one timestamped step of an attack chain as a serializable record. The constructor sets
 * every value once, and the private setters keep them fixed after that. The five properties are
 * data members, so a data contract serializer writes them, but the disposed flag is not.
 */
using System;
using System.Runtime.Serialization;

namespace CalvaVo
{
	[DataContract()]
	internal class AttackChainItem
	{
		private DateTime timeStamp;

		private string action;

		private string pid;

		private string processPath;

		private string commandLine;

		/// <summary>
		/// Dispose(bool) sets this the first time it runs. Later calls change nothing, and no other
		/// state is released.
		/// </summary>
		private bool disposed;

		[DataMember()]
		internal DateTime TimeStamp
		{
			get
			{
				return timeStamp;
			}
			private set
			{
				timeStamp = value;
			}
		}

		[DataMember()]
		internal string Action
		{
			get
			{
				return action;
			}
			private set
			{
				action = value;
			}
		}

		[DataMember()]
		internal string PID
		{
			get
			{
				return pid;
			}
			private set
			{
				pid = value;
			}
		}

		[DataMember()]
		internal string ProcessPath
		{
			get
			{
				return processPath;
			}
			private set
			{
				processPath = value;
			}
		}

		[DataMember()]
		internal string CommandLine
		{
			get
			{
				return commandLine;
			}
			private set
			{
				commandLine = value;
			}
		}

		internal AttackChainItem(DateTime _TimeStamp, string _Action, string _PID, string _ProcessPath, string _CommandLine)
		{
			TimeStamp = _TimeStamp;
			// Null inputs become empty strings, so readers of these four string properties never
			// get null. The timestamp needs no check because it is a value type.
			if (_Action == null)
			{
				Action = string.Empty;
			}
			else
			{
				Action = _Action;
			}
			if (_PID == null)
			{
				PID = string.Empty;
			}
			else
			{
				PID = _PID;
			}
			if (_ProcessPath == null)
			{
				ProcessPath = string.Empty;
			}
			else
			{
				ProcessPath = _ProcessPath;
			}
			if (_CommandLine == null)
			{
				CommandLine = string.Empty;
			}
			else
			{
				CommandLine = _CommandLine;
			}
		}

		public void Dispose()
		{
			Dispose(disposing: true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				disposed = true;
			}
		}
	}
}

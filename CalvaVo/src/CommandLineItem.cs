/*
 * Describes one command-line entry: its action, its process and parent process paths, a numeric
 * result, and derived normalization fields. The constructor sets every value and does not replace
 * nulls. The two wildcard members treat the stored command line as a pattern built around marker
 * strings from fq.cqa.
 */
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace CalvaVo
{
	[DataContract()]
	internal class CommandLineItem
	{
		private string commandLine;

		private string action;

		private WinPath processPath;

		private WinPath parentProcessPath;

		private int siriusLLMResult;

		private string normalizedCommandLine;

		private string bucketKey;

		private string canonicalHash;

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
		public string ProcessPath
		{
			get
			{
				// Values go through WinPath's explicit casts in both directions. The field holds a
				// WinPath, and the getter returns that WinPath converted back to a string.
				return (string)processPath;
			}
			protected internal set
			{
				processPath = (WinPath)value;
			}
		}

		[DataMember()]
		public string ParentProcessPath
		{
			get
			{
				return (string)parentProcessPath;
			}
			protected internal set
			{
				parentProcessPath = (WinPath)value;
			}
		}

		[DataMember()]
		public int SiriusLLMResult
		{
			get
			{
				return siriusLLMResult;
			}
			protected internal set
			{
				siriusLLMResult = value;
			}
		}

		[DataMember()]
		public string NormalizedCommandLine
		{
			get
			{
				return normalizedCommandLine;
			}
			protected internal set
			{
				normalizedCommandLine = value;
			}
		}

		[DataMember()]
		public string BucketKey
		{
			get
			{
				return bucketKey;
			}
			protected internal set
			{
				bucketKey = value;
			}
		}

		[DataMember()]
		public string CanonicalHash
		{
			get
			{
				return canonicalHash;
			}
			protected internal set
			{
				canonicalHash = value;
			}
		}

		internal bool IsWildcard
		{
			get
			{
				// Contains is called directly on the command line, so it must not be null. The
				// result is true when either marker string appears.
				if (!commandLine.Contains(fq.cqa("", 4)))
				{
					return commandLine.Contains(fq.cqa("", 0));
				}
				return true;
			}
		}

		internal CommandLineItem(string _commandLine, string _action, string _processPath, string _parentProcessPath, int _siriusLLMResult, string _normalizedCommandLine, string _bucketKey, string _canonicalHash)
		{
			CommandLine = _commandLine;
			Action = _action;
			ProcessPath = _processPath;
			ParentProcessPath = _parentProcessPath;
			SiriusLLMResult = _siriusLLMResult;
			NormalizedCommandLine = _normalizedCommandLine;
			BucketKey = _bucketKey;
			CanonicalHash = _canonicalHash;
		}

		internal bool IsWildcardMatch(string command)
		{
			// Regex.Escape runs first, so metacharacters in the stored line match literally. Then
			// two marker substrings are swapped for regex text. Regex.IsMatch searches anywhere in
			// command unless that substituted text adds anchors.
			string pattern = Regex.Escape(commandLine).Replace(fq.cqa("", 0), fq.cqa("", 7)).Replace(fq.cqa("", 1), fq.cqa("", 2));
			return Regex.IsMatch(command, pattern);
		}
	}
}

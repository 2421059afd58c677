using System;

namespace CalvaVo
{
    // A node of the attack-chain tree: an allowed process, its parent, and when it was last seen.
    internal class ProcessNode
    {
        internal string ProcessId { get; }
        internal string ProcessPath { get; }
        internal string CommandLine { get; }
        internal ProcessNode Parent { get; }
        internal DateTime LastSeen { get; private set; }

        internal ProcessNode(string processId, string processPath, string commandLine) : this(processId, processPath, commandLine, null)
        {
        }

        internal ProcessNode(string processId, string processPath, string commandLine, ProcessNode parent)
        {
            ProcessId = processId;
            ProcessPath = processPath ?? string.Empty;
            CommandLine = commandLine ?? string.Empty;
            Parent = parent;
            LastSeen = DateTime.Now;
        }

        internal void Touch()
        {
            LastSeen = DateTime.Now;
        }
    }
}

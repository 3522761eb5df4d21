// Stand-in for the CUDLR console's CommandAttribute: marks a method as a console command.
using System;

namespace CUDLR
{
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute
    {
        public string m_command;
        public string m_help;

        public CommandAttribute(string cmd, string help)
        {
            m_command = cmd;
            m_help = help;
        }
    }
}

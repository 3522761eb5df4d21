// Stand-in for the CUDLR console's CommandAttribute: marks a method as a console command.
using System;

namespace CUDLR
{
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute
    {
    }
}

// Stand-in for the host platform: Foundation's attribute that keeps members from being trimmed.
using System;

namespace Foundation
{
    /// <summary>Marks a type whose members must be kept; the stand-in only records the request.</summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
    }
}

// Stand-in for the host platform: NationalInstruments.Core's dotted names.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.Core
{
    /// <summary>A name made of identifiers, written with dots between them; the default has none.</summary>
    public readonly struct QualifiedName : IEquatable<QualifiedName>
    {
        private readonly string[] _identifiers;

        public QualifiedName(params string[] identifiers)
            : this((IEnumerable<string>)identifiers)
        {
        }

        public QualifiedName(IEnumerable<string> identifiers)
        {
            _identifiers = identifiers.ToArray();
        }

        public IEnumerable<string> Identifiers => _identifiers ?? Array.Empty<string>();

        public string First => Identifiers.FirstOrDefault();

        public string Last => Identifiers.LastOrDefault();

        public bool Equals(QualifiedName other) => Identifiers.SequenceEqual(other.Identifiers);

        public override bool Equals(object obj) => obj is QualifiedName other && Equals(other);

        public override int GetHashCode() => Identifiers.Aggregate(17, (hash, identifier) => (hash * 31) + (identifier?.GetHashCode() ?? 0));

        public override string ToString() => string.Join(".", Identifiers);

        public static bool operator ==(QualifiedName left, QualifiedName right) => left.Equals(right);

        public static bool operator !=(QualifiedName left, QualifiedName right) => !left.Equals(right);
    }
}

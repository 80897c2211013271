using System;
using System.Collections.Generic;
using System.Text;
using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics
{
    /// <summary>
    /// The base of the analyzer's text commands. A command renders its mnemonic, then its
    /// parameters comma separated (for example "DV 1,0,1.5,0.01"). A derived command gives its
    /// parameters in order through <see cref="GetArguments"/>; trailing null arguments are the
    /// optional parameters left out. A command made over a <see cref="ParameterList"/>, or whose
    /// list was taken by <see cref="GetParameters"/> (the versatile commands), renders that list instead.
    /// </summary>
    public abstract class AsciiCommand : ICommand, IAsciiCommand, ICloneable
    {
        protected AsciiCommand(string mnemonic)
        {
            this.mnemonic = mnemonic;
        }

        protected AsciiCommand(string mnemonic, ParameterList parameters)
        {
            this.mnemonic = mnemonic;
            this.parameters = parameters;
        }

        public string PeekMnemonic()
        {
            return mnemonic;
        }

        /// <summary>The given parameter list, or an empty one made at the first call that the caller fills and the command keeps.</summary>
        public virtual ParameterList GetParameters()
        {
            if (parameters == null) parameters = new NumericParameterList();
            return parameters;
        }

        public virtual string ToCommandString()
        {
            var sb = new StringBuilder(mnemonic);
            string args = parameters != null ? parameters.ToString() : JoinArguments(TrimmedArguments());
            if (args.Length > 0) sb.Append(' ').Append(args);
            return sb.ToString();
        }

        public override string ToString()
        {
            return ToCommandString();
        }

        /// <summary>A copy of the command; a parameter list given at construction is copied too.</summary>
        public virtual object Clone()
        {
            var copy = (AsciiCommand)MemberwiseClone();
            if (parameters != null) copy.parameters = (ParameterList)parameters.Clone();
            return copy;
        }

        /// <summary>The command's parameters in order; null marks an optional parameter left out.</summary>
        protected virtual object[] GetArguments()
        {
            return new object[0];
        }

        private List<object> TrimmedArguments()
        {
            var list = new List<object>(GetArguments() ?? new object[0]);
            while (list.Count > 0 && list[list.Count - 1] == null) list.RemoveAt(list.Count - 1);
            return list;
        }

        private static string JoinArguments(List<object> args)
        {
            var parts = new string[args.Count];
            for (int i = 0; i < parts.Length; i++) parts[i] = ParameterList.Format(args[i]);
            return string.Join(",", parts);
        }

        private sealed class NumericParameterList : ParameterList
        {
            public NumericParameterList()
            {
            }

            private NumericParameterList(NumericParameterList x) : base(x)
            {
            }

            public override object Clone()
            {
                return new NumericParameterList(this);
            }

            protected override ParameterType GetType(int ordinal)
            {
                return ParameterType.Numeric;
            }
        }

        private readonly string mnemonic;
        private ParameterList parameters;
    }
}

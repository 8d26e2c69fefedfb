// Stand-in for the Crestron SDK (the control processor's SDK is not available here).
// A minimal SIMPL+ runtime: the signal classes the compiled modules use, plus Set methods and an
// OutputChanged event through which a host program drives a module and watches its outputs.
using System;
using System.Collections.Generic;
using System.Threading;
using Crestron.SimplSharp;

namespace Crestron.Logos.SplusObjects
{
    public enum CrestronStringEncoding
    {
        eEncodingASCII,
    }

    /// <summary>Base of every compiled SIMPL+ module.</summary>
    public abstract class SplusObject
    {
        protected Dictionary<uint, DigitalInput> m_DigitalInputList = new Dictionary<uint, DigitalInput>();
        protected Dictionary<uint, DigitalOutput> m_DigitalOutputList = new Dictionary<uint, DigitalOutput>();
        protected Dictionary<uint, AnalogInput> m_AnalogInputList = new Dictionary<uint, AnalogInput>();
        protected Dictionary<uint, AnalogOutput> m_AnalogOutputList = new Dictionary<uint, AnalogOutput>();
        protected Dictionary<uint, StringInput> m_StringInputList = new Dictionary<uint, StringInput>();
        protected Dictionary<uint, StringOutput> m_StringOutputList = new Dictionary<uint, StringOutput>();
        protected Dictionary<uint, object> m_ParameterList = new Dictionary<uint, object>();

        protected SplusObject(string instanceName, string referenceId, CrestronStringEncoding encoding)
        {
            InstanceName = instanceName;
        }

        public string InstanceName { get; private set; }
        public SplusStructureBase NVRAM { get; set; }

        /// <summary>Raised with the output object on every assignment to an output of this module.</summary>
        public event Action<object> OutputChanged;

        internal void RaiseOutputChanged(object output)
        {
            Action<object> handler = OutputChanged;
            if (handler != null)
            {
                handler(output);
            }
        }

        public abstract object FunctionMain(object obj);
        public abstract void LogosSplusInitialize();
        public abstract void LogosSimplSharpInitialize();

        protected SplusExecutionContext SplusThreadStartCode(SignalEventArgs args) => new SplusExecutionContext();

        protected SplusExecutionContext SplusSimplSharpDelegateThreadStartCode() => new SplusExecutionContext();

        protected SplusExecutionContext SplusFunctionMainStartCode() => new SplusExecutionContext();

        protected void ObjectCatchHandler(Exception e) => CrestronConsole.PrintLine(InstanceName + ": " + (e == null ? "unknown error" : e.Message));

        protected void ObjectFinallyHandler() { }

        protected void ObjectFinallyHandler(SignalEventArgs args) { }
    }

    public class SplusExecutionContext
    {
        public int SourceCodeLine { get; set; }
    }

    /// <summary>Describes the input whose change started a handler.</summary>
    public class SignalEventArgs : EventArgs
    {
        internal SignalEventArgs(int arrayPosition)
        {
            ArrayPosition = arrayPosition;
        }

        /// <summary>1-based position in the input's array, or 0 for an input outside any array.</summary>
        internal int ArrayPosition { get; private set; }
    }

    /// <summary>Wraps a handler of the form object H(object eventInfo).</summary>
    public class InputChangeHandlerWrapper
    {
        private readonly Func<object, object> handler;

        /// <summary>
        /// The runOnSeparateThread flag is ignored: RunAll calls each handler in turn on the thread
        /// that calls Set, whereas the Crestron runtime starts such a handler on a thread of its
        /// own.
        /// </summary>
        public InputChangeHandlerWrapper(Func<object, object> handler, bool runOnSeparateThread) { this.handler = handler; }

        internal static void RunAll(List<InputChangeHandlerWrapper> handlers, SignalEventArgs args)
        {
            InputChangeHandlerWrapper[] snapshot;
            lock (handlers)
            {
                snapshot = handlers.ToArray();
            }
            foreach (InputChangeHandlerWrapper wrapper in snapshot)
            {
                wrapper.handler(args);
            }
        }
    }

    public class DigitalInput
    {
        private readonly int arrayPosition;
        private volatile ushort value;

        public DigitalInput(uint index, SplusObject owner) { }

        public DigitalInput(uint index, uint arrayBase, SplusObject owner)
        {
            arrayPosition = (int)(index - arrayBase) + 1;
        }

        public ushort Value => value;

        public List<InputChangeHandlerWrapper> OnDigitalPush { get; } = new List<InputChangeHandlerWrapper>();
        public List<InputChangeHandlerWrapper> OnDigitalRelease { get; } = new List<InputChangeHandlerWrapper>();

        /// <summary>Stores the value (any non-zero as 1), then runs the push or release handlers.</summary>
        public void Set(ushort value)
        {
            this.value = (ushort)(value != 0 ? 1 : 0);
            InputChangeHandlerWrapper.RunAll(value != 0 ? OnDigitalPush : OnDigitalRelease,
                new SignalEventArgs(arrayPosition));
        }
    }

    public class AnalogInput
    {
        private volatile ushort value;

        public AnalogInput(uint index, SplusObject owner) { }

        public ushort UshortValue => value;

        public List<InputChangeHandlerWrapper> OnAnalogChange { get; } = new List<InputChangeHandlerWrapper>();

        public void Set(ushort value)
        {
            this.value = value;
            InputChangeHandlerWrapper.RunAll(OnAnalogChange, new SignalEventArgs(0));
        }
    }

    public class StringInput
    {
        private readonly int maxLength;
        private volatile string value = string.Empty;

        public StringInput(uint index, int maxLength, SplusObject owner)
        {
            this.maxLength = maxLength;
        }

        public List<InputChangeHandlerWrapper> OnSerialChange { get; } = new List<InputChangeHandlerWrapper>();

        public SimplSharpString ToSimplSharpString() => new SimplSharpString(value);

        /// <summary>Stores the value, cut to the input's maximum length, then runs the change handlers.</summary>
        public void Set(string value)
        {
            string v = value ?? string.Empty;
            if (maxLength >= 0 && v.Length > maxLength)
            {
                v = v.Substring(0, maxLength);
            }
            this.value = v;
            InputChangeHandlerWrapper.RunAll(OnSerialChange, new SignalEventArgs(0));
        }
    }

    public class DigitalOutput
    {
        private readonly SplusObject owner;
        private volatile ushort value;

        public DigitalOutput(uint index, SplusObject owner) { this.owner = owner; }

        /// <summary>Any non-zero value is stored as 1. Every assignment raises OutputChanged.</summary>
        public ushort Value
        {
            get { return value; }
            set
            {
                this.value = (ushort)(value != 0 ? 1 : 0);
                owner.RaiseOutputChanged(this);
            }
        }
    }

    public class AnalogOutput
    {
        private readonly SplusObject owner;
        private volatile ushort value;

        public AnalogOutput(uint index, SplusObject owner) { this.owner = owner; }

        /// <summary>Every assignment raises OutputChanged.</summary>
        public ushort Value
        {
            get { return value; }
            set
            {
                this.value = value;
                owner.RaiseOutputChanged(this);
            }
        }
    }

    public class StringOutput
    {
        private readonly SplusObject owner;
        private volatile string value = string.Empty;

        public StringOutput(uint index, SplusObject owner) { this.owner = owner; }

        public string Value => value;

        /// <summary>Every call raises OutputChanged.</summary>
        public void UpdateValue(string value)
        {
            this.value = value ?? string.Empty;
            owner.RaiseOutputChanged(this);
        }
    }

    public class StringParameter
    {
        private string value = string.Empty;

        public StringParameter(uint index, SplusObject owner) { }

        public string Value
        {
            get { return value; }
            set { this.value = value ?? string.Empty; }
        }

        public SimplSharpString ToSimplSharpString() => new SimplSharpString(value);
    }

    public class UShortParameter
    {
        public UShortParameter(uint index, SplusObject owner) { }

        public ushort Value { get; set; }
    }

    /// <summary>An array of signals, indexed from 1 to Count.</summary>
    public class InOutArray<T>
    {
        private readonly T[] items;

        public InOutArray(int size, SplusObject owner) { items = new T[size]; }

        public int Count => items.Length;

        public T this[int index]
        {
            get { return items[Position(index)]; }
            set { items[Position(index)] = value; }
        }

        public T this[uint index]
        {
            get { return this[(int)index]; }
            set { this[(int)index] = value; }
        }

        private int Position(int index)
        {
            if (index < 1 || index > items.Length)
            {
                throw new IndexOutOfRangeException("Array index " + index + " is outside 1.." + items.Length);
            }
            return index - 1;
        }
    }

    public class SplusStructureBase
    {
        public SplusStructureBase(SplusObject owner) { }

        public void PopulateCustomAttributeList(bool value) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SplusStructAttribute : Attribute
    {
        public SplusStructAttribute(int size, bool flag1, bool flag2) { }
    }
}

namespace Crestron.Logos.SplusLibrary
{
    using Crestron.Logos.SplusObjects;

    public static class Functions
    {
        public static int BoolToInt(bool value) => value ? 1 : 0;

        public static bool TestForTrue(int value) => value != 0;

        /// <summary>Lets other pending work run first.</summary>
        public static void ProcessLogic() => Thread.Yield();

        /// <summary>1-based position of the changed input in its array; 0 for an input outside any array.</summary>
        public static int GetLastModifiedArrayIndex(SignalEventArgs args) => args == null ? 0 : args.ArrayPosition;
    }
}

namespace Amib.Threading
{
    /// <summary>Only the namespace is needed: a compiled module imports it but uses nothing in it.</summary>
    public static class NamespacePlaceholder
    {
    }
}

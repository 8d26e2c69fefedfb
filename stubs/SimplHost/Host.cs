// Stand-in for the control processor running a SIMPL program (the processor is not available
// here). It does the part of the missing bridge module: it calls SPlusBridge and hands its bridge
// id to every module's BRIDGEID$. Modules are made the way the processor makes them, their inputs
// are driven by SIMPL+ name, and every output change is printed as "<name> <SIGNAL> = <value>".
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Crestron.Logos.SplusObjects;
using UserModule_PHILIPS_HUE_DEVICE__ZENVATIX__V4_01;
using UserModule_PHILIPS_HUE_GROUP__ZENVATIX__V4_01;
using Zenvatix.SimplSharp.PhilipsHue.SPlus;

namespace SimplHost
{
    public sealed class Host
    {
        private readonly TextWriter output;
        private readonly SPlusBridge bridge = new SPlusBridge();
        private readonly Dictionary<string, SplusObject> modules = new Dictionary<string, SplusObject>();
        private string bridgeId = string.Empty;

        public Host(TextWriter output)
        {
            this.output = output;
        }

        /// <summary>
        /// Runs one line; an error is printed and the host goes on.
        /// </summary>
        public void Run(string line)
        {
            try
            {
                Execute(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                Print("error: " + (e.InnerException ?? e).Message);
            }
        }

        private void Execute(string[] words)
        {
            if (words.Length == 0)
            {
                return;
            }
            switch (words[0])
            {
                case "bridge":
                    bridge.Initialise(words[1], words.Length > 2 ? words[2] : string.Empty);
                    HandOnBridgeId();
                    break;
                case "pair":
                    bridge.RePair();
                    HandOnBridgeId();
                    break;
                case "debug":
                    bridge.Debug(ushort.Parse(words[1]));
                    break;
                case "wait":
                    Thread.Sleep(int.Parse(words[1]));
                    break;
                case "device":
                    SplusObject device = new UserModuleClass_PHILIPS_HUE_DEVICE__ZENVATIX__V4_01(words[1], words[1], CrestronStringEncoding.eEncodingASCII);
                    Start(words[1], device, "DEVICENAME", Rest(words, 3), "DEVICETYPE", ushort.Parse(words[2]));
                    break;
                case "group":
                    SplusObject group = new UserModuleClass_PHILIPS_HUE_GROUP__ZENVATIX__V4_01(words[1], words[1], CrestronStringEncoding.eEncodingASCII);
                    Start(words[1], group, "GROUPNAME", Rest(words, 2), null, 0);
                    break;
                default:
                    SplusObject module;
                    if (words.Length < 3 || !modules.TryGetValue(words[0], out module))
                    {
                        throw new ArgumentException("unknown command or module: " + string.Join(" ", words));
                    }
                    Drive(module, words[1], Rest(words, 2));
                    break;
            }
        }

        private static string Rest(string[] words, int from)
        {
            return string.Join(" ", words, from, Math.Max(0, words.Length - from));
        }

        private void HandOnBridgeId()
        {
            bridgeId = bridge.GetBridgeId().ToString();
            Print("bridge ISREGISTERED = " + bridge.IsRegistered());
            Print("bridge BRIDGEID$ = " + bridgeId);
            foreach (SplusObject module in modules.Values)
            {
                Drive(module, "BRIDGEID$", bridgeId);
            }
        }

        /// <summary>
        /// Makes a module as the processor does: signals, parameters, SIMPL# objects, then its
        /// main; it is linked at once when the bridge has an id.
        /// </summary>
        private void Start(string name, SplusObject module, string nameParameter, string nameValue, string numberParameter, ushort numberValue)
        {
            module.LogosSplusInitialize();
            ((StringParameter)Field(module, nameParameter)).Value = nameValue;
            if (numberParameter != null)
            {
                ((UShortParameter)Field(module, numberParameter)).Value = numberValue;
            }
            module.LogosSimplSharpInitialize();

            Dictionary<object, string> outputs = new Dictionary<object, string>();
            foreach (FieldInfo field in module.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                object signal = field.GetValue(module);
                string signalName = field.Name.Replace("__POUND__", "#").Replace("__DOLLAR__", "$");
                if (signal is InOutArray<StringOutput>)
                {
                    InOutArray<StringOutput> array = (InOutArray<StringOutput>)signal;
                    for (int i = 1; i <= array.Count; i++)
                    {
                        outputs[array[i]] = signalName + "[" + i + "]";
                    }
                }
                else if (signal is DigitalOutput || signal is AnalogOutput || signal is StringOutput)
                {
                    outputs[signal] = signalName;
                }
            }
            module.OutputChanged += signal => Print(name + " " + outputs[signal] + " = " + Value(signal));

            modules[name] = module;
            module.FunctionMain(null);
            if (bridgeId.Length > 0)
            {
                Drive(module, "BRIDGEID$", bridgeId);
            }
        }

        private static object Value(object signal)
        {
            if (signal is DigitalOutput)
            {
                return ((DigitalOutput)signal).Value;
            }
            if (signal is AnalogOutput)
            {
                return ((AnalogOutput)signal).Value;
            }
            return ((StringOutput)signal).Value;
        }

        /// <summary>
        /// Drives an input by its SIMPL+ name, such as BRIGHTNESS#, SCENENAME$ or SELECTSCENE[3].
        /// </summary>
        private static void Drive(SplusObject module, string signalName, string value)
        {
            int bracket = signalName.IndexOf('[');
            object signal = Field(module, bracket < 0 ? signalName : signalName.Substring(0, bracket));
            if (signal is InOutArray<DigitalInput>)
            {
                signal = ((InOutArray<DigitalInput>)signal)[int.Parse(signalName.Substring(bracket + 1).TrimEnd(']'))];
            }
            if (signal is DigitalInput)
            {
                ((DigitalInput)signal).Set(ushort.Parse(value));
            }
            else if (signal is AnalogInput)
            {
                ((AnalogInput)signal).Set(ushort.Parse(value));
            }
            else if (signal is StringInput)
            {
                ((StringInput)signal).Set(value);
            }
            else
            {
                throw new ArgumentException("not an input: " + signalName);
            }
        }

        private static object Field(SplusObject module, string signalName)
        {
            string fieldName = signalName.Replace("#", "__POUND__").Replace("$", "__DOLLAR__");
            FieldInfo field = module.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (field == null)
            {
                throw new ArgumentException("no signal " + signalName);
            }
            return field.GetValue(module);
        }

        private void Print(string line)
        {
            lock (output)
            {
                output.WriteLine(line);
                output.Flush();
            }
        }
    }
}

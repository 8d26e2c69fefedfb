/*
 * Wraps one U.Group so that SIMPL+ code can drive it with SimplSharpString and ushort values,
 * which are converted to string, int and bool before each call is forwarded. The constructor
 * creates the group. Initialise hands the group this wrapper along with the name. Refresh binds it
 * to a bridge and requests state. The public GroupSwitched, GroupBrightnessChanged,
 * GroupSceneChanged, SetSceneName and SetSmartSceneName methods turn values into event args, using
 * ushort flags in place of bool, and raise the matching event only when a handler is attached.
 */
using Crestron.SimplSharp;
using U = pelvaVia;

namespace Zenvatix.SimplSharp.PhilipsHue.SPlus
{
    public class SPlusGroup
    {
        /// <summary>
        /// Created once in the constructor and never reassigned, so every method forwards to the
        /// same group instance.
        /// </summary>
        private U.Group _elementGroup;

        public SPlusGroup()
        {
            _elementGroup = new U.Group();
        }
        public void Initialise(SimplSharpString groupName)
        {
            // Passes this wrapper itself, giving the group a reference through which the public
            // notification methods below can be reached.
            _elementGroup.Initialise(this, groupName.ToString());
        }
        public ushort Refresh(SimplSharpString parentBridgeId)
        {
            // Returns 1 only when InitialiseBridge reports success, and in that case requests the
            // current state at once; on failure it returns 0 and no state request is made.
            if ((_elementGroup.InitialiseBridge(parentBridgeId.ToString())))
            {
                GetState();
                return (ushort)1;
            }
            else
                return (ushort)0;
        }
        public void GetState()
        {
            _elementGroup.GetState();
        }
        public void SetDurationTime(ushort duration)
        {
            _elementGroup.SetDurationTime(duration);
        }
        public void SetBrightness(ushort brightness)
        {
            _elementGroup.SetBrightness(brightness);
        }
        public void SetColour(ushort brightness, ushort hue, ushort saturation)
        {
            _elementGroup.SetColour(brightness, hue, saturation);
        }
        public void SetColourTempK(ushort brightness, ushort tempK)
        {
            _elementGroup.SetColourTempK(brightness, tempK);
        }
        public void SetOn()
        {
            _elementGroup.SetOn();
        }
        public void SetOff()
        {
            _elementGroup.SetOff();
        }
        public void SetScene(SimplSharpString sceneName, ushort dynamic)
        {
            // Only exactly 1 counts as dynamic; 0, 2 or any other value becomes false.
            bool isDynamic = dynamic == 1;
            _elementGroup.SetScene(sceneName.ToString(), isDynamic);
        }
        public void SetSceneByIndex(ushort sceneNum, ushort dynamic)
        {
            bool isDynamic = dynamic == 1;
            _elementGroup.SetScene((int)sceneNum, isDynamic);
        }
        public void SetSmartScene(SimplSharpString sceneName)
        {
            _elementGroup.SetSmartScene(sceneName.ToString());
        }
        public void SetSmartSceneByIndex(ushort sceneNum)
        {
            _elementGroup.SetSmartScene((int)sceneNum);
        }
        public event SPlusGroupEventHandler GroupSwitch;
        public void GroupSwitched(bool isOn)
        {
            if (GroupSwitch != null)
            {
                SPlusGroupEventArgs e = new SPlusGroupEventArgs();
                // Encodes the bool as 1 or 0, because the args carry ushort rather than bool.
                if (isOn)
                    e.IsOn = (ushort)1;
                else
                    e.IsOn = (ushort)0;
                GroupSwitch(this, e);
            }
        }
        public event SPlusGroupEventHandler GroupBrightness;
        public void GroupBrightnessChanged(ushort value)
        {
            if (GroupBrightness != null)
            {
                SPlusGroupEventArgs e;
                e = new SPlusGroupEventArgs();
                // Only Brightness is set; the other fields of these args keep their defaults.
                e.Brightness = value;
                GroupBrightness(this, e);
            }
        }
        public event SPlusGroupEventHandler GroupScene;
        public void GroupSceneChanged(string sceneName)
        {
            if (GroupScene != null)
            {
                SPlusGroupEventArgs e;
                e = new SPlusGroupEventArgs();
                e.SceneName = sceneName;
                GroupScene(this, e);
            }
        }

        public event SPlusSceneNameHandler SceneName;
        public void SetSceneName(int num, string sceneName)
        {
            if (SceneName != null)
            {
                SPlusSceneNameArgs e;
                e = new SPlusSceneNameArgs();
                // The unchecked int-to-ushort cast wraps values outside 0–65535, e.g. 70000
                // becomes 4464 and -1 becomes 65535.
                e.Num = (ushort)num;
                e.SceneName = sceneName;
                SceneName(this, e);
            }          
        }

        public event SPlusSceneNameHandler SmartSceneName;
        public void SetSmartSceneName(int num, string sceneName)
        {
            // Unlike SetSceneName, a null name is dropped here and no event is raised.
            if (sceneName != null && SmartSceneName != null)
            {
                SPlusSceneNameArgs e;
                e = new SPlusSceneNameArgs();
                e.Num = (ushort)num;
                e.SceneName = sceneName;
                SmartSceneName(this, e);
            }
        }
    }
}

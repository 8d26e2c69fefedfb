/*
 * Ties one named room or zone on a running bridge to its SIMPL+ group object. InitialiseBridge
 * looks the group up by name, copies the bridge's scenes and smart scenes that belong to it and
 * links itself. The event stream can then reach Switched, BrightnessChanged and SceneSet. Commands
 * go through the bridge client with the fade time last, and each command does nothing until
 * InitialiseBridge has succeeded. The scene lists fixed there give both the numbers pushed to
 * SIMPL+ and the numbers accepted by SetScene and SetSmartScene.
 */
using System.Collections.Generic;
using Zenvatix.SimplSharp.PhilipsHue.SPlus;

namespace pelvaVia
{
    /// <summary>
    /// One room or zone, found on its bridge by name, with its scenes and smart scenes numbered
    /// from 1 in the bridge's order.
    /// </summary>
    internal sealed class Group
    {
        private const string Category = "PhilipsHue/Group";
        private SPlusGroup group;
        private string name;
        private Hue hue;
        private m owner;
        /// <summary>
        /// Start empty, so numbered lookups and the GetState loops work before a bridge is linked.
        /// </summary>
        private List<Z> scenes = new List<Z>();
        private List<Z> smartScenes = new List<Z>();
        /// <summary>
        /// Fade time in milliseconds; it is 0 until SetDurationTime is called.
        /// </summary>
        private int duration;

        public string GroupId
        {
            get { return owner == null ? null : owner.f; }
        }

        public void Initialise(SPlusGroup group, string name)
        {
            this.group = group;
            this.name = name;
        }

        public bool InitialiseBridge(string bridgeId)
        {
            Hue Bridge = Hue.Find(bridgeId);
            m Owner = Bridge == null ? null : Bridge.groups.Find(x => x.R == name);
            if (Owner == null)
            {
                HueLogger.Log(Category, "InitialiseBridge", "Group {0} not found on bridge {1}", name, bridgeId);
                return false;
            }
            hue = Bridge;
            owner = Owner;
            // Scenes are kept in the bridge's order when their L equals the group's M; that order
            // fixes the numbers used by GetState and SetScene.
            scenes = Bridge.scenes.FindAll(x => x.L == Owner.M);
            smartScenes = Bridge.smartScenes.FindAll(x => x.L == Owner.M);
            hue.Link(this);
            return true;
        }

        public void GetState()
        {
            if (owner == null)
            {
                return;
            }
            J State = hue.client.ey(owner.f);
            if (State != null)
            {
                Switched(State.R);
                BrightnessChanged(State.L);
            }
            // Scene names are pushed even when the state read gave null, numbered from 1: a group
            // with three scenes sets names 1, 2 and 3.
            for (int i = 0; i < scenes.Count; i++)
            {
                group.SetSceneName(i + 1, scenes[i].R);
            }
            for (int i = 0; i < smartScenes.Count; i++)
            {
                group.SetSmartSceneName(i + 1, smartScenes[i].R);
            }
        }

        /// <summary>
        /// The fade time comes in 100 ms steps; the bridge takes milliseconds.
        /// </summary>
        public void SetDurationTime(ushort duration)
        {
            // 5 steps give 500 ms; a ushort times 100 always fits in an int.
            this.duration = duration * 100;
        }

        public void SetBrightness(ushort brightness)
        {
            if (owner != null)
            {
                hue.client.L(owner.f, brightness, duration);
            }
        }

        public void SetColour(ushort brightness, ushort hue, ushort saturation)
        {
            if (owner != null)
            {
                this.hue.client.L(owner.f, brightness, hue, saturation, duration);
            }
        }

        public void SetColourTempK(ushort brightness, ushort tempK)
        {
            if (owner != null)
            {
                hue.client.L(owner.f, brightness, tempK, duration);
            }
        }

        public void SetOn()
        {
            if (owner != null)
            {
                hue.client.L(owner.f, true, duration);
            }
        }

        public void SetOff()
        {
            if (owner != null)
            {
                hue.client.L(owner.f, false, duration);
            }
        }

        /// <summary>
        /// A dynamic recall fades into the scene over the fade time; otherwise it is set at once.
        /// </summary>
        public void SetScene(string sceneName, bool dynamic)
        {
            // With duplicate names, the first scene in the list is recalled.
            Recall(Known(scenes.Find(x => x.R == sceneName), sceneName), dynamic);
        }

        public void SetScene(int sceneNum, bool dynamic)
        {
            Recall(Known(Numbered(scenes, sceneNum), sceneNum), dynamic);
        }

        public void SetSmartScene(string sceneName)
        {
            Activate(Known(smartScenes.Find(x => x.R == sceneName), sceneName));
        }

        public void SetSmartScene(int sceneNum)
        {
            Activate(Known(Numbered(smartScenes, sceneNum), sceneNum));
        }

        private void Recall(Z scene, bool dynamic)
        {
            if (scene != null)
            {
                // A static recall passes 0 in place of the stored duration, so SetDurationTime
                // only affects dynamic recalls.
                hue.client.f(scene.f, dynamic ? duration : 0, true);
            }
        }

        private void Activate(Z smartScene)
        {
            if (smartScene != null)
            {
                hue.client.fa(smartScene.f);
            }
        }

        private static Z Numbered(List<Z> list, int number)
        {
            // Numbers are 1-based: with two scenes, 1 and 2 pick them, while 0 or 3 give null.
            return (number >= 1 && number <= list.Count) ? list[number - 1] : null;
        }

        /// <summary>
        /// An unknown name or number is logged, and nothing is sent for it.
        /// </summary>
        private Z Known(Z scene, object wanted)
        {
            if (scene == null)
            {
                // The message names SetScene for smart scenes as well; wanted is an object so both
                // names and numbers can be logged.
                HueLogger.Log(Category, "SetScene", "No scene {0} in group {1}", wanted, name);
            }
            return scene;
        }

        public void Switched(bool on)
        {
            group.GroupSwitched(on);
        }

        public void BrightnessChanged(double brightness)
        {
            group.GroupBrightnessChanged(Hue.ToAnalog(brightness));
        }

        public void SceneSet(string sceneId)
        {
            // Hue.SetScene offers every scene event to every linked group, so ids outside this
            // group's list are ignored here.
            Z Scene = scenes.Find(x => x.f == sceneId);
            if (Scene != null)
            {
                group.GroupSceneChanged(Scene.R);
            }
        }
    }
}

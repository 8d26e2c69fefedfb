/*
 * Connects this module's digital, analog and string signals to one SPlusGroup object held in
 * G_GROUP. LogosSplusInitialize creates the signals and attaches the input handlers,
 * LogosSimplSharpInitialize creates the group, and FunctionMain subscribes to the group's events
 * and then calls Initialise with the GROUPNAME parameter. Input handlers forward pushes, levels
 * and scene selections to the group; group event handlers write the group's reported state back to
 * the outputs. G_BRI is shared by both directions: it holds the last brightness sent or reported,
 * and the colour and colour-temperature commands reuse it.
 */
using System;
using Crestron.SimplSharp;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;

namespace UserModule_PHILIPS_HUE_GROUP__ZENVATIX__V4_01
{
    public class UserModuleClass_PHILIPS_HUE_GROUP__ZENVATIX__V4_01 : SplusObject
    {
        /// <summary>
        /// Static, so one lock is shared by every instance of this module in the program;
        /// FunctionMain holds it only while adding each event subscription.
        /// </summary>
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        
        /// <summary>
        /// Signal indices for each kind of signal are numbered separately, so the same number (for
        /// example 0) can name a digital input, a digital output and an analog input at once.
        /// </summary>
        const uint GETSTATE__DigitalInput__ = 0;
        const uint ONOFF__DigitalInput__ = 1;
        const uint SETON__DigitalInput__ = 2;
        const uint SETOFF__DigitalInput__ = 3;
        const uint DYNAMICSCENES__DigitalInput__ = 4;
        /// <summary>
        /// First index of a 20-wide array, so SELECTSCENE occupies digital inputs 5 to 24;
        /// SELECTSMARTSCENE therefore starts just after, at 25, and runs to 44.
        /// </summary>
        const uint SELECTSCENE__DigitalInput__ = 5;
        const uint SELECTSMARTSCENE__DigitalInput__ = 25;
        const uint ISREGISTERED__DigitalOutput__ = 0;
        const uint ISON__DigitalOutput__ = 1;
        const uint ISOFF__DigitalOutput__ = 2;
        /// <summary>
        /// Analog and string inputs share one index range: analog inputs take 0 to 4 and the string
        /// inputs continue at 5, 6 and 7.
        /// </summary>
        const uint BRIGHTNESS__POUND____AnalogSerialInput__ = 0;
        const uint HUE__POUND____AnalogSerialInput__ = 1;
        const uint SATURATION__POUND____AnalogSerialInput__ = 2;
        const uint COLOURTEMPK__POUND____AnalogSerialInput__ = 3;
        const uint FADETIME100MS__POUND____AnalogSerialInput__ = 4;
        const uint BRIGHTNESSFB__POUND____AnalogSerialOutput__ = 0;
        const uint SCENENAME__DOLLAR____AnalogSerialInput__ = 5;
        const uint SMARTSCENENAME__DOLLAR____AnalogSerialInput__ = 6;
        const uint BRIDGEID__DOLLAR____AnalogSerialInput__ = 7;
        /// <summary>
        /// Analog and string outputs also share a range: BRIGHTNESSFB is 0, SCENENAMEFB is 1, and
        /// the two 20-wide name arrays take 2 to 21 and 22 to 41.
        /// </summary>
        const uint SCENENAMEFB__DOLLAR____AnalogSerialOutput__ = 1;
        const uint SELECTEDSCENENAME__DOLLAR____AnalogSerialOutput__ = 2;
        const uint SELECTEDSMARTSCENENAME__DOLLAR____AnalogSerialOutput__ = 22;
        const uint GROUPNAME__Parameter__ = 10;
        
        DigitalInput GETSTATE;
        DigitalInput ONOFF;
        DigitalInput SETON;
        DigitalInput SETOFF;
        /// <summary>
        /// Its level is not handled on its own; it is read as the second argument whenever a scene
        /// is chosen by name or by index.
        /// </summary>
        DigitalInput DYNAMICSCENES;
        InOutArray<DigitalInput> SELECTSCENE;
        InOutArray<DigitalInput> SELECTSMARTSCENE;
        DigitalOutput ISREGISTERED;
        DigitalOutput ISON;
        DigitalOutput ISOFF;
        AnalogInput BRIGHTNESS__POUND__;
        AnalogInput HUE__POUND__;
        AnalogInput SATURATION__POUND__;
        AnalogInput COLOURTEMPK__POUND__;
        AnalogInput FADETIME100MS__POUND__;
        AnalogOutput BRIGHTNESSFB__POUND__;
        StringInput SCENENAME__DOLLAR__;
        StringInput SMARTSCENENAME__DOLLAR__;
        StringInput BRIDGEID__DOLLAR__;
        StringOutput SCENENAMEFB__DOLLAR__;
        InOutArray<StringOutput> SELECTEDSCENENAME__DOLLAR__;
        InOutArray<StringOutput> SELECTEDSMARTSCENENAME__DOLLAR__;
        StringParameter GROUPNAME;
        /// <summary>
        /// Created in LogosSimplSharpInitialize; every handler and FunctionMain call through it, so
        /// none of them can run before that method has.
        /// </summary>
        private Zenvatix.SimplSharp.PhilipsHue.SPlus.SPlusGroup G_GROUP;
        /// <summary>
        /// Last known brightness. FunctionMain starts it at 65535; it is then replaced by the
        /// BRIGHTNESS input and by brightness events from the group. SetColour and SetColourTempK
        /// send it along, so a colour change keeps the current brightness instead of taking a
        /// separate level.
        /// </summary>
        private ushort G_BRI = 0;
        private ushort G_COUNT = 0;
        private SplusNVRAM _SplusNVRAM;
        
        /// <summary>
        /// Fires on each change of the bridge ID string and asks the group to refresh against that
        /// ID.
        /// </summary>
        object BRIDGEID__DOLLAR___OnChange_0( object __EventInfo__ )
        
            { 
            SignalEventArgs __EventInfo__Local__ = (SignalEventArgs) __EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__Local__);
                __context__.SourceCodeLine = 119;
                // The value returned by Refresh is cast to ushort and drives ISREGISTERED
                // directly, so a nonzero result shows as registered and zero as not; FunctionMain
                // clears it to 0 before any refresh.
                ISREGISTERED  .Value = (ushort) ( G_GROUP.Refresh( ( BRIDGEID__DOLLAR__ .ToSimplSharpString()) ) ) ; 
                
                
            }
            catch(Exception ObjectCatchHandlerException)
            {
                
                // As in every input handler below, an exception thrown by the group is passed to
                // ObjectCatchHandler rather than escaping the handler.
                ObjectCatchHandler(ObjectCatchHandlerException);
            }
            finally
            {
                
                ObjectFinallyHandler(__EventInfo__Local__);
            }
            return this;
            
        }
        
    /// <summary>
    /// A push asks the group for its current state; any answer arrives later through the group's
    /// events, not through this handler.
    /// </summary>
    object GETSTATE_OnPush_1( object __EventInfo__ )
        
    { 
            SignalEventArgs __EventInfo__Local__ = (SignalEventArgs) __EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__Local__);
                __context__.SourceCodeLine = 124;
                G_GROUP.GetState  (  ) ; 
                
                
            }
            catch(Exception ObjectCatchHandlerException)
            {
                
                ObjectCatchHandler(ObjectCatchHandlerException);
            }
            finally
            {
                
                ObjectFinallyHandler(__EventInfo__Local__);
            }
            return this;
            
        }
        
    /// <summary>
    /// ONOFF acts like a held switch: push turns the group on here and release turns it off in the
    /// next handler, so the group stays on only while the input is high.
    /// </summary>
    object ONOFF_OnPush_2( object __EventInfo__ )
        
    { 
            SignalEventArgs __EventInfo__Local__ = (SignalEventArgs) __EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__Local__);
                __context__.SourceCodeLine = 129;
                G_GROUP.SetOn  (  ) ; 
                
                
            }
            catch(Exception ObjectCatchHandlerException)
            {
                
                ObjectCatchHandler(ObjectCatchHandlerException);
            }
            finally
            {
                
                ObjectFinallyHandler(__EventInfo__Local__);
            }
            return this;
            
        }
        
    object ONOFF_OnRelease_3( object __EventInfo__ )
        
    { 
            SignalEventArgs __EventInfo__Local__ = (SignalEventArgs) __EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__Local__);
                __context__.SourceCodeLine = 134;
                G_GROUP.SetOff  (  ) ; 
                
                
            }
            catch(Exception ObjectCatchHandlerException)
            {
                
                ObjectCatchHandler(ObjectCatchHandlerException);
            }
            finally
            {
                
                ObjectFinallyHandler(__EventInfo__Local__);
            }
            return this;
            
        }
        
    /// <summary>
    /// SETON and SETOFF are momentary alternatives to ONOFF: each reacts to a push only, and their
    /// releases do nothing.
    /// </summary>
    object SETON_OnPush_4( object __EventInfo__ )
        
    { 
            SignalEventArgs __EventInfo__Local__ = (SignalEventArgs) __EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__Local__);
                __context__.SourceCodeLine = 139;
                G_GROUP.SetOn  (  ) ; 
                
                
            }
            catch(Exception ObjectCatchHandlerException)
            {
                
                ObjectCatchHandler(ObjectCatchHandlerException);
            }
            finally
            {
                
                ObjectFinallyHandler(__EventInfo__Local__);
            }
            return this;
            
        }
        
    object SETOFF_OnPush_5( object __EventInfo__ )
        
    { 
            SignalEventArgs __EventInfo__Local__ = (SignalEventArgs) __EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__Local__);
                __context__.SourceCodeLine = 144;
                G_GROUP.SetOff  (  ) ; 
                
                
            }
            catch(Exception ObjectCatchHandlerException)
            {
                
                ObjectCatchHandler(ObjectCatchHandlerException);
            }
            finally
            {
                
                ObjectFinallyHandler(__EventInfo__Local__);
            }
            return this;
            
        }
        
    /// <summary>
    /// Stores the new level in G_BRI before sending it, so later hue, saturation or
    /// colour-temperature changes carry this same brightness.
    /// </summary>
    object BRIGHTNESS__POUND___OnChange_6( object __EventInfo__ )
        
    { 
            SignalEventArgs __EventInfo__Local__ = (SignalEventArgs) __EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__Local__);
                __context__.SourceCodeLine = 149;
                G_BRI = (ushort) ( BRIGHTNESS__POUND__  .UshortValue ) ; 
                __context__.SourceCodeLine = 150;
                // For example, if BRIGHTNESS is set to 32768, G_BRI becomes 32768 and
                // SetBrightness(32768) is sent; a following SetColourTempK call also passes 32768.
                G_GROUP.SetBrightness (  G_BRI ) ; 
                
                
            }
            catch(Exception ObjectCatchHandlerException)
            {
                
                ObjectCatchHandler(ObjectCatchHandlerException);
            }
            finally
            {
                
                ObjectFinallyHandler(__EventInfo__Local__);
            }
            return this;
            
        }
        
    /// <summary>
    /// Attached to both HUE and SATURATION in LogosSplusInitialize, so a change on either input
    /// sends the full colour: current G_BRI plus the present values of both inputs.
    /// </summary>
    object HUE__POUND___OnChange_7( object __EventInfo__ )
        
    { 
            SignalEventArgs __EventInfo__Local__ = (SignalEventArgs) __EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__Local__);
                __context__.SourceCodeLine = 155;
                // Called before the two inputs are read, so both values are taken at the point
                // after pending logic has been processed rather than at the moment the handler was
                // entered.
                Functions.ProcessLogic( ) ; 
                __context__.SourceCodeLine = 156;
                G_GROUP.SetColour (  G_BRI , (ushort)  ( HUE__POUND__  .UshortValue ) , (ushort)  ( SATURATION__POUND__  .UshortValue ) ) ; 
                
                
            }
            catch(Exception ObjectCatchHandlerException)
            {
                
                ObjectCatchHandler(ObjectCatchHandlerException);
            }
            finally
            {
                
                ObjectFinallyHandler(__EventInfo__Local__);
            }
            return this;
            
        }
        
    /// <summary>
    /// Sends a colour temperature together with G_BRI; hue and saturation are not part of this
    /// command.
    /// </summary>
    object COLOURTEMPK__POUND___OnChange_8( object __EventInfo__ )
        
    { 
            SignalEventArgs __EventInfo__Local__ = (SignalEventArgs) __EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__Local__);
                __context__.SourceCodeLine = 161;
                G_GROUP.SetColourTempK (  G_BRI , (ushort)  ( COLOURTEMPK__POUND__  .UshortValue ) ) ; 
                
                
            }
            catch(Exception ObjectCatchHandlerException)
            {
                
                ObjectCatchHandler(ObjectCatchHandlerException);
            }
            finally
            {
                
                ObjectFinallyHandler(__EventInfo__Local__);
            }
            return this;
            
        }
        
    /// <summary>
    /// Passes the fade time input to the group unchanged; the group applies it to later commands,
    /// since this handler sends nothing to the lights itself.
    /// </summary>
    object FADETIME100MS__POUND___OnChange_9( object __EventInfo__ )
        
    { 
            SignalEventArgs __EventInfo__Local__ = (SignalEventArgs) __EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__Local__);
                __context__.SourceCodeLine = 166;
                G_GROUP.SetDurationTime (  (ushort) ( FADETIME100MS__POUND__  .UshortValue ) ) ; 
                
                
            }
            catch(Exception ObjectCatchHandlerException)
            {
                
                ObjectCatchHandler(ObjectCatchHandlerException);
            }
            finally
            {
                
                ObjectFinallyHandler(__EventInfo__Local__);
            }
            return this;
            
        }
        
    /// <summary>
    /// Picks a scene by its name, using the current DYNAMICSCENES level as the second argument, so
    /// that input must be set before the name changes for it to apply.
    /// </summary>
    object SCENENAME__DOLLAR___OnChange_10( object __EventInfo__ )
        
    { 
            SignalEventArgs __EventInfo__Local__ = (SignalEventArgs) __EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__Local__);
                __context__.SourceCodeLine = 171;
                G_GROUP.SetScene (  ( SCENENAME__DOLLAR__ .ToSimplSharpString() ) , (ushort)  ( DYNAMICSCENES  .Value ) ) ; 
                
                
            }
            catch(Exception ObjectCatchHandlerException)
            {
                
                ObjectCatchHandler(ObjectCatchHandlerException);
            }
            finally
            {
                
                ObjectFinallyHandler(__EventInfo__Local__);
            }
            return this;
            
        }
        
    /// <summary>
    /// One handler serves all 20 SELECTSCENE inputs; which one was pushed is recovered from the
    /// event rather than from separate handlers.
    /// </summary>
    object SELECTSCENE_OnPush_11( object __EventInfo__ )
        
    { 
            SignalEventArgs __EventInfo__Local__ = (SignalEventArgs) __EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__Local__);
                ushort __lmd_var__0 = 0;
                
                
                __context__.SourceCodeLine = 177;
                // The index is the element's position in SELECTSCENE, 1 to 20 as filled in
                // LogosSplusInitialize; pushing the third input gives 3, which is passed straight
                // to SetSceneByIndex.
                __lmd_var__0 = (ushort) ( Functions.GetLastModifiedArrayIndex( __EventInfo__Local__ ) ) ; 
                __context__.SourceCodeLine = 178;
                G_GROUP.SetSceneByIndex (  __lmd_var__0 , (ushort)  ( DYNAMICSCENES  .Value ) ) ; 
                
                
            }
            catch(Exception ObjectCatchHandlerException)
            {
                
                ObjectCatchHandler(ObjectCatchHandlerException);
            }
            finally
            {
                
                ObjectFinallyHandler(__EventInfo__Local__);
            }
            return this;
            
        }
        
    /// <summary>
    /// Same as the scene-by-name handler but for smart scenes, and without the DYNAMICSCENES
    /// argument.
    /// </summary>
    object SMARTSCENENAME__DOLLAR___OnChange_12( object __EventInfo__ )
        
    { 
            SignalEventArgs __EventInfo__Local__ = (SignalEventArgs) __EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__Local__);
                __context__.SourceCodeLine = 183;
                G_GROUP.SetSmartScene (  ( SMARTSCENENAME__DOLLAR__ .ToSimplSharpString() ) ) ; 
                
                
            }
            catch(Exception ObjectCatchHandlerException)
            {
                
                ObjectCatchHandler(ObjectCatchHandlerException);
            }
            finally
            {
                
                ObjectFinallyHandler(__EventInfo__Local__);
            }
            return this;
            
        }
        
    /// <summary>
    /// Shared by all 20 SELECTSMARTSCENE inputs; the pushed position, 1 to 20, is sent to
    /// SetSmartSceneByIndex unchanged.
    /// </summary>
    object SELECTSMARTSCENE_OnPush_13( object __EventInfo__ )
        
    { 
            SignalEventArgs __EventInfo__Local__ = (SignalEventArgs) __EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__EventInfo__Local__);
                ushort __lmd_var__0 = 0;
                
                
                __context__.SourceCodeLine = 189;
                __lmd_var__0 = (ushort) ( Functions.GetLastModifiedArrayIndex( __EventInfo__Local__ ) ) ; 
                __context__.SourceCodeLine = 190;
                G_GROUP.SetSmartSceneByIndex (  __lmd_var__0 ) ; 
                
                
            }
            catch(Exception ObjectCatchHandlerException)
            {
                
                ObjectCatchHandler(ObjectCatchHandlerException);
            }
            finally
            {
                
                ObjectFinallyHandler(__EventInfo__Local__);
            }
            return this;
            
        }
        
    /// <summary>
    /// Subscribed to the group's GroupSwitch event in FunctionMain. Unlike the input handlers there
    /// is no catch block, so an exception here leaves through the finally to the code that raised
    /// the event.
    /// </summary>
    public void ONGROUPSWITCH ( object __sender__ , Zenvatix.SimplSharp.PhilipsHue.SPlus.SPlusGroupEventArgs ARGS )
        
    { 
            Zenvatix.SimplSharp.PhilipsHue.SPlus.SPlusGroup __caller__ =
                 (Zenvatix.SimplSharp.PhilipsHue.SPlus.SPlusGroup)__sender__;
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                __context__.SourceCodeLine = 196;
                // ISON and ISOFF are always written as opposites: any IsOn above zero gives ISON 1
                // and ISOFF 0, and zero gives the reverse.
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( ARGS.IsOn > 0 ))  ) 
                    { 
                    __context__.SourceCodeLine = 198;
                    ISON  .Value = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 199;
                    ISOFF  .Value = (ushort) ( 0 ) ; 
                    } 
                
                else 
                    { 
                    __context__.SourceCodeLine = 203;
                    ISON  .Value = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 204;
                    ISOFF  .Value = (ushort) ( 1 ) ; 
                    } 
                
                
            }
            finally { ObjectFinallyHandler(); }
            
        }
        
    /// <summary>
    /// Handles brightness reported by the group, keeping G_BRI in step with the lights so the next
    /// colour command does not revert the level.
    /// </summary>
    public void ONGROUPBRIGHTNESS ( object __sender__ , Zenvatix.SimplSharp.PhilipsHue.SPlus.SPlusGroupEventArgs ARGS )
        
    { 
            Zenvatix.SimplSharp.PhilipsHue.SPlus.SPlusGroup __caller__ =
                 (Zenvatix.SimplSharp.PhilipsHue.SPlus.SPlusGroup)__sender__;
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                __context__.SourceCodeLine = 210;
                // G_BRI is overwritten even if the BRIGHTNESS input holds a different value; the
                // input handler only fires again when that input changes.
                G_BRI  = (ushort) ( ARGS.Brightness ) ; 
                __context__.SourceCodeLine = 211;
                BRIGHTNESSFB__POUND__  .Value = (ushort) ( ARGS.Brightness ) ; 
                
                
            }
            finally { ObjectFinallyHandler(); }
            
        }
        
    /// <summary>
    /// Copies the name of the scene the group reports as active to SCENENAMEFB.
    /// </summary>
    public void ONGROUPSCENE ( object __sender__ , Zenvatix.SimplSharp.PhilipsHue.SPlus.SPlusGroupEventArgs ARGS )
        
    { 
            Zenvatix.SimplSharp.PhilipsHue.SPlus.SPlusGroup __caller__ =
                 (Zenvatix.SimplSharp.PhilipsHue.SPlus.SPlusGroup)__sender__;
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                __context__.SourceCodeLine = 216;
                SCENENAMEFB__DOLLAR__  .UpdateValue ( ARGS.SceneName  ) ; 
                
                
            }
            finally { ObjectFinallyHandler(); }
            
        }
        
    /// <summary>
    /// Fills one slot of SELECTEDSCENENAME with a scene name, the slot chosen by the event's Num;
    /// this lines the names up with the SELECTSCENE inputs of the same position.
    /// </summary>
    public void ONSCENENAME ( object __sender__ , Zenvatix.SimplSharp.PhilipsHue.SPlus.SPlusSceneNameArgs ARGS )
        
    { 
            Zenvatix.SimplSharp.PhilipsHue.SPlus.SPlusGroup __caller__ =
                 (Zenvatix.SimplSharp.PhilipsHue.SPlus.SPlusGroup)__sender__;
            
            ushort L_NO = 0;
            
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                __context__.SourceCodeLine = 222;
                L_NO = (ushort) ( ARGS.Num ) ; 
                __context__.SourceCodeLine = 223;
                // Numbers above 20 are dropped, since the output array has only 20 elements; for
                // example Num 7 writes slot 7 and Num 25 writes nothing.
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( L_NO <= 20 ))  ) 
                    { 
                    __context__.SourceCodeLine = 225;
                    SELECTEDSCENENAME__DOLLAR__  [ (int)( L_NO ) ] .UpdateValue ( ARGS.SceneName  ) ; 
                    } 
                
                
            }
            finally { ObjectFinallyHandler(); }
            
        }
        
    /// <summary>
    /// Smart-scene version of ONSCENENAME: same bound of 20, writing into SELECTEDSMARTSCENENAME
    /// instead.
    /// </summary>
    public void ONSMARTSCENENAME ( object __sender__ , Zenvatix.SimplSharp.PhilipsHue.SPlus.SPlusSceneNameArgs ARGS )
        
    { 
            Zenvatix.SimplSharp.PhilipsHue.SPlus.SPlusGroup __caller__ =
                 (Zenvatix.SimplSharp.PhilipsHue.SPlus.SPlusGroup)__sender__;
            
            ushort L_NO = 0;
            
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                __context__.SourceCodeLine = 232;
                L_NO = (ushort) ( ARGS.Num ) ; 
                __context__.SourceCodeLine = 233;
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( L_NO <= 20 ))  ) 
                    { 
                    __context__.SourceCodeLine = 235;
                    SELECTEDSMARTSCENENAME__DOLLAR__  [ (int)( L_NO ) ] .UpdateValue ( ARGS.SceneName  ) ; 
                    } 
                
                
            }
            finally { ObjectFinallyHandler(); }
            
        }
        
    /// <summary>
    /// Runs once at start-up. The order matters: outputs and G_BRI are given known starting values,
    /// the five group events are subscribed, and only then is the group initialised, so anything it
    /// reports once initialised already has a handler.
    /// </summary>
    public override object FunctionMain (  object __obj__ ) 
        { 
        try
        {
            SplusExecutionContext __context__ = SplusFunctionMainStartCode();
            __context__.SourceCodeLine = 246;
            ISREGISTERED  .Value = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 247;
            // 65535 is the largest ushort, so until any brightness is set or reported, colour
            // commands are sent with the highest brightness value.
            G_BRI  = (ushort) ( 65535 ) ; 
            __context__.SourceCodeLine = 249;
            // Each += is wrapped in the shared static lock and released in a finally, so a failed
            // subscription cannot leave the lock held.
            try { g_criticalSection.Enter(); G_GROUP . GroupSwitch  += (ONGROUPSWITCH);; } finally { g_criticalSection.Leave(); };
            __context__.SourceCodeLine = 250;
            try { g_criticalSection.Enter(); G_GROUP . GroupBrightness  += (ONGROUPBRIGHTNESS);; } finally { g_criticalSection.Leave(); };
            __context__.SourceCodeLine = 251;
            try { g_criticalSection.Enter(); G_GROUP . GroupScene  += (ONGROUPSCENE);; } finally { g_criticalSection.Leave(); };
            __context__.SourceCodeLine = 252;
            try { g_criticalSection.Enter(); G_GROUP . SceneName  += (ONSCENENAME);; } finally { g_criticalSection.Leave(); };
            __context__.SourceCodeLine = 253;
            try { g_criticalSection.Enter(); G_GROUP . SmartSceneName  += (ONSMARTSCENENAME);; } finally { g_criticalSection.Leave(); };
            __context__.SourceCodeLine = 255;
            // GROUPNAME is a module parameter, fixed for this instance, so the group is bound to
            // one name for the life of the program; the bridge it uses comes later from BRIDGEID
            // through Refresh.
            G_GROUP . Initialise ( GROUPNAME . ToSimplSharpString() ) ; 
            
            
        }
        catch(Exception ObjectCatchHandlerException)
        {
            ObjectCatchHandler(ObjectCatchHandlerException);
        }
        finally
        {
            ObjectFinallyHandler();
        }
        return __obj__;
        }
        
        
    /// <summary>
    /// Builds every signal object and registers each in the framework's list for its kind under its
    /// index, then attaches the input handlers; the handler attachments must follow, as they
    /// reference the objects created above.
    /// </summary>
    public override void LogosSplusInitialize()
    {
        _SplusNVRAM = new SplusNVRAM( this );
        
        GETSTATE  = new DigitalInput( GETSTATE__DigitalInput__, this );
        m_DigitalInputList.Add( GETSTATE__DigitalInput__, GETSTATE );
        
        ONOFF  = new DigitalInput( ONOFF__DigitalInput__, this );
        m_DigitalInputList.Add( ONOFF__DigitalInput__, ONOFF );
        
        SETON  = new DigitalInput( SETON__DigitalInput__, this );
        m_DigitalInputList.Add( SETON__DigitalInput__, SETON );
        
        SETOFF  = new DigitalInput( SETOFF__DigitalInput__, this );
        m_DigitalInputList.Add( SETOFF__DigitalInput__, SETOFF );
        
        DYNAMICSCENES  = new DigitalInput( DYNAMICSCENES__DigitalInput__, this );
        m_DigitalInputList.Add( DYNAMICSCENES__DigitalInput__, DYNAMICSCENES );
        
        // InOutArray elements are addressed from 1, so element i+1 is paired with signal index
        // SELECTSCENE__DigitalInput__ + i; element 1 is index 5 and element 20 is index 24.
        SELECTSCENE = new InOutArray<DigitalInput>( 20, this );
        for( uint i = 0; i < 20; i++ )
        {
            // The second argument, the base index, marks each input as part of the same array,
            // which is what lets the shared push handler find the position that changed.
            SELECTSCENE[i+1] = new DigitalInput( SELECTSCENE__DigitalInput__ + i, SELECTSCENE__DigitalInput__, this );
            m_DigitalInputList.Add( SELECTSCENE__DigitalInput__ + i, SELECTSCENE[i+1] );
        }
        
        SELECTSMARTSCENE = new InOutArray<DigitalInput>( 20, this );
        for( uint i = 0; i < 20; i++ )
        {
            SELECTSMARTSCENE[i+1] = new DigitalInput( SELECTSMARTSCENE__DigitalInput__ + i, SELECTSMARTSCENE__DigitalInput__, this );
            m_DigitalInputList.Add( SELECTSMARTSCENE__DigitalInput__ + i, SELECTSMARTSCENE[i+1] );
        }
        
        ISREGISTERED  = new DigitalOutput( ISREGISTERED__DigitalOutput__, this );
        m_DigitalOutputList.Add( ISREGISTERED__DigitalOutput__, ISREGISTERED );
        
        ISON  = new DigitalOutput( ISON__DigitalOutput__, this );
        m_DigitalOutputList.Add( ISON__DigitalOutput__, ISON );
        
        ISOFF  = new DigitalOutput( ISOFF__DigitalOutput__, this );
        m_DigitalOutputList.Add( ISOFF__DigitalOutput__, ISOFF );
        
        BRIGHTNESS__POUND__ = new AnalogInput( BRIGHTNESS__POUND____AnalogSerialInput__, this );
        m_AnalogInputList.Add( BRIGHTNESS__POUND____AnalogSerialInput__, BRIGHTNESS__POUND__ );
        
        HUE__POUND__ = new AnalogInput( HUE__POUND____AnalogSerialInput__, this );
        m_AnalogInputList.Add( HUE__POUND____AnalogSerialInput__, HUE__POUND__ );
        
        SATURATION__POUND__ = new AnalogInput( SATURATION__POUND____AnalogSerialInput__, this );
        m_AnalogInputList.Add( SATURATION__POUND____AnalogSerialInput__, SATURATION__POUND__ );
        
        COLOURTEMPK__POUND__ = new AnalogInput( COLOURTEMPK__POUND____AnalogSerialInput__, this );
        m_AnalogInputList.Add( COLOURTEMPK__POUND____AnalogSerialInput__, COLOURTEMPK__POUND__ );
        
        FADETIME100MS__POUND__ = new AnalogInput( FADETIME100MS__POUND____AnalogSerialInput__, this );
        m_AnalogInputList.Add( FADETIME100MS__POUND____AnalogSerialInput__, FADETIME100MS__POUND__ );
        
        BRIGHTNESSFB__POUND__ = new AnalogOutput( BRIGHTNESSFB__POUND____AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( BRIGHTNESSFB__POUND____AnalogSerialOutput__, BRIGHTNESSFB__POUND__ );
        
        // Each string input is limited to 100 characters.
        SCENENAME__DOLLAR__ = new StringInput( SCENENAME__DOLLAR____AnalogSerialInput__, 100, this );
        m_StringInputList.Add( SCENENAME__DOLLAR____AnalogSerialInput__, SCENENAME__DOLLAR__ );
        
        SMARTSCENENAME__DOLLAR__ = new StringInput( SMARTSCENENAME__DOLLAR____AnalogSerialInput__, 100, this );
        m_StringInputList.Add( SMARTSCENENAME__DOLLAR____AnalogSerialInput__, SMARTSCENENAME__DOLLAR__ );
        
        BRIDGEID__DOLLAR__ = new StringInput( BRIDGEID__DOLLAR____AnalogSerialInput__, 100, this );
        m_StringInputList.Add( BRIDGEID__DOLLAR____AnalogSerialInput__, BRIDGEID__DOLLAR__ );
        
        SCENENAMEFB__DOLLAR__ = new StringOutput( SCENENAMEFB__DOLLAR____AnalogSerialOutput__, this );
        m_StringOutputList.Add( SCENENAMEFB__DOLLAR____AnalogSerialOutput__, SCENENAMEFB__DOLLAR__ );
        
        // Same 1-based filling as SELECTSCENE, giving string outputs 2 to 21;
        // SELECTEDSMARTSCENENAME below takes 22 to 41.
        SELECTEDSCENENAME__DOLLAR__ = new InOutArray<StringOutput>( 20, this );
        for( uint i = 0; i < 20; i++ )
        {
            SELECTEDSCENENAME__DOLLAR__[i+1] = new StringOutput( SELECTEDSCENENAME__DOLLAR____AnalogSerialOutput__ + i, this );
            m_StringOutputList.Add( SELECTEDSCENENAME__DOLLAR____AnalogSerialOutput__ + i, SELECTEDSCENENAME__DOLLAR__[i+1] );
        }
        
        SELECTEDSMARTSCENENAME__DOLLAR__ = new InOutArray<StringOutput>( 20, this );
        for( uint i = 0; i < 20; i++ )
        {
            SELECTEDSMARTSCENENAME__DOLLAR__[i+1] = new StringOutput( SELECTEDSMARTSCENENAME__DOLLAR____AnalogSerialOutput__ + i, this );
            m_StringOutputList.Add( SELECTEDSMARTSCENENAME__DOLLAR____AnalogSerialOutput__ + i, SELECTEDSMARTSCENENAME__DOLLAR__[i+1] );
        }
        
        GROUPNAME = new StringParameter( GROUPNAME__Parameter__, this );
        m_ParameterList.Add( GROUPNAME__Parameter__, GROUPNAME );
        
        
        // Every handler is attached with the same false flag; BRIDGEID is listed first but each
        // input has its own list, so the order between different inputs does not decide which runs
        // first.
        BRIDGEID__DOLLAR__.OnSerialChange.Add( new InputChangeHandlerWrapper( BRIDGEID__DOLLAR___OnChange_0, false ) );
        GETSTATE.OnDigitalPush.Add( new InputChangeHandlerWrapper( GETSTATE_OnPush_1, false ) );
        ONOFF.OnDigitalPush.Add( new InputChangeHandlerWrapper( ONOFF_OnPush_2, false ) );
        ONOFF.OnDigitalRelease.Add( new InputChangeHandlerWrapper( ONOFF_OnRelease_3, false ) );
        SETON.OnDigitalPush.Add( new InputChangeHandlerWrapper( SETON_OnPush_4, false ) );
        SETOFF.OnDigitalPush.Add( new InputChangeHandlerWrapper( SETOFF_OnPush_5, false ) );
        BRIGHTNESS__POUND__.OnAnalogChange.Add( new InputChangeHandlerWrapper( BRIGHTNESS__POUND___OnChange_6, false ) );
        HUE__POUND__.OnAnalogChange.Add( new InputChangeHandlerWrapper( HUE__POUND___OnChange_7, false ) );
        // SATURATION deliberately reuses the hue handler, which always sends hue and saturation
        // together.
        SATURATION__POUND__.OnAnalogChange.Add( new InputChangeHandlerWrapper( HUE__POUND___OnChange_7, false ) );
        COLOURTEMPK__POUND__.OnAnalogChange.Add( new InputChangeHandlerWrapper( COLOURTEMPK__POUND___OnChange_8, false ) );
        FADETIME100MS__POUND__.OnAnalogChange.Add( new InputChangeHandlerWrapper( FADETIME100MS__POUND___OnChange_9, false ) );
        SCENENAME__DOLLAR__.OnSerialChange.Add( new InputChangeHandlerWrapper( SCENENAME__DOLLAR___OnChange_10, false ) );
        // The same handler object type is added to each of the 20 inputs;
        // GetLastModifiedArrayIndex inside it tells them apart.
        for( uint i = 0; i < 20; i++ )
            SELECTSCENE[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( SELECTSCENE_OnPush_11, false ) );
            
        SMARTSCENENAME__DOLLAR__.OnSerialChange.Add( new InputChangeHandlerWrapper( SMARTSCENENAME__DOLLAR___OnChange_12, false ) );
        for( uint i = 0; i < 20; i++ )
            SELECTSMARTSCENE[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( SELECTSMARTSCENE_OnPush_13, false ) );
            
        
        // The NVRAM structure has no fields, so it only satisfies the framework's requirement that
        // NVRAM be set.
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        NVRAM = _SplusNVRAM;
        
    }
    
    /// <summary>
    /// Creates the group object used by every handler; it must exist before FunctionMain subscribes
    /// to its events.
    /// </summary>
    public override void LogosSimplSharpInitialize()
    {
        G_GROUP = new Zenvatix.SimplSharp.PhilipsHue.SPlus.SPlusGroup( );
        
        
    }
    
    public UserModuleClass_PHILIPS_HUE_GROUP__ZENVATIX__V4_01 ( string InstanceName, string ReferenceID, CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    
    
    
    /// <summary>
    /// Returns 1 for null and 0 otherwise, an integer result instead of a bool.
    /// </summary>
    public int IsNull(object obj){ if(obj == null) return 1; return 0; }
    
    [SplusStructAttribute(-1, true, false)]
    public class SplusNVRAM : SplusStructureBase
    {
    
        public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
        
        
    };
    
    /// <summary>
    /// Wraps CEvent so Reset, Set and Wait return 1 or 0 instead of true or false; Wait returns 0
    /// when the timeout passes without the event being set.
    /// </summary>
    public class __CEvent__ : CEvent
    {
        public __CEvent__() {}
        public void Close() { base.Close(); }
        public int Reset() { return base.Reset() ? 1 : 0; }
        public int Set() { return base.Set() ? 1 : 0; }
        public int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
    }
    /// <summary>
    /// Same kind of wrapper for CMutex: WaitForMutex gives 1 when the mutex was obtained and 0
    /// otherwise.
    /// </summary>
    public class __CMutex__ : CMutex
    {
        public __CMutex__() {}
        public void Close() { base.Close(); }
        public void ReleaseMutex() { base.ReleaseMutex(); }
        public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
    }
}
}

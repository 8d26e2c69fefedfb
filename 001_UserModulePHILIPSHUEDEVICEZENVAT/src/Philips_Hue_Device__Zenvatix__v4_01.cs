/*
 * Connects a control program's signals to an SPlusDevice object. Input handlers turn button
 * presses and value changes into device calls such as SetOn, SetBrightness and SetColour. Device
 * events come back through the ON* handlers, which write feedback outputs; most of them act only
 * for certain DEVICETYPE values. The runtime creates G_DEVICE in LogosSimplSharpInitialize, and
 * LogosSplusInitialize builds the signals and attaches the input handlers. FunctionMain then
 * subscribes the feedback handlers and calls Initialise. G_BRI, G_HUE and G_SAT cache the last
 * brightness, hue and saturation so that each colour command can send all three values.
 */
using System;
using Amib.Threading;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;
using Zenvatix.SimplSharp.PhilipsHue.SPlus;

namespace UserModule_PHILIPS_HUE_DEVICE__ZENVATIX__V4_01
{
    /// <summary>
    /// One instance per module placed in the program. The signal fields, the cached colour values
    /// and G_DEVICE belong to the instance, but g_criticalSection is shared by all of them.
    /// </summary>
    public class UserModuleClass_PHILIPS_HUE_DEVICE__ZENVATIX__V4_01 : SplusObject
    {
        /// <summary>
        /// Static, so every instance of this class in the process uses the same lock. FunctionMain
        /// takes it only around each event subscription, so two instances starting at once never
        /// run their subscription lines at the same time.
        /// </summary>
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        /// <summary>
        /// Digital signals carry 0 or 1. Inputs fire the push and release handlers attached in
        /// LogosSplusInitialize, and outputs are written by the device event handlers.
        /// </summary>
        Crestron.Logos.SplusObjects.DigitalInput GETSTATE;
        Crestron.Logos.SplusObjects.DigitalOutput ISREGISTERED;
        Crestron.Logos.SplusObjects.DigitalInput ONOFF;
        Crestron.Logos.SplusObjects.DigitalInput SETON;
        Crestron.Logos.SplusObjects.DigitalInput SETOFF;
        Crestron.Logos.SplusObjects.DigitalOutput ISON;
        Crestron.Logos.SplusObjects.DigitalOutput ISOFF;
        Crestron.Logos.SplusObjects.DigitalInput ENABLEDDISABLED;
        Crestron.Logos.SplusObjects.DigitalInput SETENABLED;
        Crestron.Logos.SplusObjects.DigitalInput SETDISABLED;
        Crestron.Logos.SplusObjects.DigitalOutput ISENABLED;
        Crestron.Logos.SplusObjects.DigitalOutput ISDISABLED;
        Crestron.Logos.SplusObjects.DigitalOutput MOTIONDETECTED;
        Crestron.Logos.SplusObjects.DigitalOutput HASCONTACT;
        Crestron.Logos.SplusObjects.DigitalOutput NOCONTACT;
        /// <summary>
        /// Analog signals carry a ushort value. Inputs fire OnChange handlers, and the FB, level,
        /// temperature and battery outputs are written only from device events.
        /// </summary>
        Crestron.Logos.SplusObjects.AnalogInput BRIGHTNESS__POUND__;
        Crestron.Logos.SplusObjects.AnalogInput FADETIME100MS__POUND__;
        Crestron.Logos.SplusObjects.AnalogOutput BRIGHTNESSFB__POUND__;
        Crestron.Logos.SplusObjects.AnalogInput COLOURTEMPK__POUND__;
        Crestron.Logos.SplusObjects.AnalogOutput COLOURTEMPKFB__POUND__;
        Crestron.Logos.SplusObjects.AnalogInput HUE__POUND__;
        Crestron.Logos.SplusObjects.AnalogInput SATURATION__POUND__;
        Crestron.Logos.SplusObjects.AnalogOutput HUEFB__POUND__;
        Crestron.Logos.SplusObjects.AnalogOutput SATURATIONFB__POUND__;
        Crestron.Logos.SplusObjects.AnalogOutput LIGHTLEVEL__POUND__;
        Crestron.Logos.SplusObjects.AnalogOutput SENSORTEMP__POUND__;
        Crestron.Logos.SplusObjects.AnalogOutput BATTERYLEVEL__POUND__;
        /// <summary>
        /// Built in LogosSplusInitialize with a 100-character capacity. Each change makes G_DEVICE
        /// refresh against the new value.
        /// </summary>
        Crestron.Logos.SplusObjects.StringInput BRIDGEID__DOLLAR__;
        /// <summary>
        /// Module parameters are fixed when the program is built. DEVICENAME is sent to Initialise,
        /// and DEVICETYPE is sent to Initialise and also decides which event handlers write their
        /// outputs.
        /// </summary>
        StringParameter DEVICENAME;
        UShortParameter DEVICETYPE;
        
        /// <summary>
        /// Stays null until LogosSimplSharpInitialize runs. Every input handler and FunctionMain
        /// dereference it, so they depend on that method running first.
        /// </summary>
        private SPlusDevice G_DEVICE;
        
        /// <summary>
        /// Last known brightness. It is written both by the BRIGHTNESS# input and by brightness
        /// events, and read by the colour temperature, hue and saturation handlers, which send it
        /// as their first argument.
        /// </summary>
        private ushort G_BRI = 0;
        /// <summary>
        /// Last hue and saturation. Each one is written by its own input handler and by
        /// ONLIGHTCOLOUR, and read by the other's handler so that SetColour always gets a full set
        /// of three values.
        /// </summary>
        ushort G_HUE = 0;
        ushort G_SAT = 0;
        
        /// <summary>
        /// Handles the device's LightSwitch event. It sets ISON and ISOFF as a complementary pair,
        /// and only for device types 0 and 1; for any other type both outputs keep their last
        /// values.
        /// </summary>
        public void ONLIGHTSWITCH (Object __sender__, SPlusDeviceEventArgs ARGS)
        {
            SPlusDevice __PASSTHRU = ( SPlusDevice ) __sender__;
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                __context__.SourceCodeLine = 225;
                // Type 1 gets on/off feedback here, but the brightness, colour and temperature
                // handlers below check only for type 0.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Functions.TestForTrue  ( ( Functions.BoolToInt (DEVICETYPE  .Value == 0 ) ))  || Functions.TestForTrue  ( ( Functions.BoolToInt (DEVICETYPE  .Value == 1 ) ))) ))  ) 
                    { 
                    __context__.SourceCodeLine = 227;
                    // Any positive IsOn counts as on. For example, IsOn = 2 gives ISON = 1 and
                    // ISOFF = 0, and only 0 gives the off state.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ARGS . IsOn > 0) ))  ) 
                        { 
                        __context__.SourceCodeLine = 229;
                        // Both outputs are written every time, so after the first event exactly
                        // one of them is high.
                        ISON  .Value = (ushort) (1);
                        __context__.SourceCodeLine = 230;
                        ISOFF  .Value = (ushort) (0);
                        } 
                    
                    else 
                        {
                        __context__.SourceCodeLine = 234;
                        ISON  .Value = (ushort) (0);
                        __context__.SourceCodeLine = 235;
                        ISOFF  .Value = (ushort) (1);
                        } 
                    
                    } 
                
                
                }
            
            finally
            {
                ObjectFinallyHandler();
                }
            
            }
            
        /// <summary>
        /// Handles the LightBrightness event for type 0. The same value goes to the BRIGHTNESSFB#
        /// output and into G_BRI.
        /// </summary>
        public void ONLIGHTBRIGHTNESS (Object __sender__, SPlusDeviceEventArgs ARGS)
        {
            SPlusDevice __PASSTHRU = ( SPlusDevice ) __sender__;
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                __context__.SourceCodeLine = 242;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (DEVICETYPE  .Value == 0) ))  ) 
                    { 
                    __context__.SourceCodeLine = 244;
                    // Updating the cache here means that a later hue, saturation or colour
                    // temperature command sends the brightness the device last reported, not only
                    // the last value entered on BRIGHTNESS#.
                    G_BRI = (ushort) (ARGS . Brightness) ;
                    __context__.SourceCodeLine = 245;
                    BRIGHTNESSFB__POUND__  .Value = (ushort) (ARGS . Brightness);
                    } 
                
                
                }
            
            finally
            {
                ObjectFinallyHandler();
                }
            
            }
            
        /// <summary>
        /// Handles the LightColour event for type 0. It writes colour temperature, hue and
        /// saturation feedback, and it refreshes G_HUE and G_SAT so that the next SetColour from
        /// either input starts from the reported values.
        /// </summary>
        public void ONLIGHTCOLOUR (Object __sender__, SPlusDeviceEventArgs ARGS)
        {
            SPlusDevice __PASSTHRU = ( SPlusDevice ) __sender__;
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                __context__.SourceCodeLine = 251;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (DEVICETYPE  .Value == 0) ))  ) 
                    { 
                    __context__.SourceCodeLine = 253;
                    // Colour temperature feedback is written by this colour event as well as by
                    // ONLIGHTTEMP, so COLOURTEMPKFB# follows whichever of the two events arrived
                    // last.
                    COLOURTEMPKFB__POUND__  .Value = (ushort) (ARGS . TempK);
                    __context__.SourceCodeLine = 254;
                    G_HUE = (ushort) (ARGS . Hue) ;
                    __context__.SourceCodeLine = 255;
                    HUEFB__POUND__  .Value = (ushort) (ARGS . Hue);
                    __context__.SourceCodeLine = 256;
                    G_SAT = (ushort) (ARGS . Saturation) ;
                    __context__.SourceCodeLine = 257;
                    SATURATIONFB__POUND__  .Value = (ushort) (ARGS . Saturation);
                    } 
                
                
                }
            
            finally
            {
                ObjectFinallyHandler();
                }
            
            }
            
        /// <summary>
        /// Handles the LightTemp event for type 0 and updates only the temperature feedback. It
        /// changes none of the cached values.
        /// </summary>
        public void ONLIGHTTEMP (Object __sender__, SPlusDeviceEventArgs ARGS)
        {
            SPlusDevice __PASSTHRU = ( SPlusDevice ) __sender__;
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                __context__.SourceCodeLine = 264;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (DEVICETYPE  .Value == 0) ))  ) 
                    { 
                    __context__.SourceCodeLine = 266;
                    COLOURTEMPKFB__POUND__  .Value = (ushort) (ARGS . TempK);
                    } 
                
                
                }
            
            finally
            {
                ObjectFinallyHandler();
                }
            
            }
            
        /// <summary>
        /// Handles the MotionDetected event for type 2 by setting MOTIONDETECTED high and then
        /// straight back low.
        /// </summary>
        public void ONMOTIONDETECTED (Object __sender__, SPlusDeviceEventArgs ARGS)
        {
            SPlusDevice __PASSTHRU = ( SPlusDevice ) __sender__;
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                __context__.SourceCodeLine = 272;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (DEVICETYPE  .Value == 2) ))  ) 
                    { 
                    __context__.SourceCodeLine = 274;
                    // Writing 1 and then 0 in one handler produces a pulse rather than a held
                    // level, so the output rests at 0 between events.
                    MOTIONDETECTED  .Value = (ushort) (1);
                    __context__.SourceCodeLine = 275;
                    MOTIONDETECTED  .Value = (ushort) (0);
                    } 
                
                
                }
            
            finally
            {
                ObjectFinallyHandler();
                }
            
            }
            
        /// <summary>
        /// Handles the SensorEnabledChanged event for type 2. ISENABLED and ISDISABLED are kept
        /// complementary in the same way as ISON and ISOFF.
        /// </summary>
        public void ONSENSORENABLEDCHANGED (Object __sender__, SPlusDeviceEventArgs ARGS)
        {
            SPlusDevice __PASSTHRU = ( SPlusDevice ) __sender__;
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                __context__.SourceCodeLine = 281;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (DEVICETYPE  .Value == 2) ))  ) 
                    { 
                    __context__.SourceCodeLine = 283;
                    // Any positive IsEnabled counts as enabled, and 0 counts as disabled.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ARGS . IsEnabled > 0) ))  ) 
                        { 
                        __context__.SourceCodeLine = 285;
                        ISENABLED  .Value = (ushort) (1);
                        __context__.SourceCodeLine = 286;
                        ISDISABLED  .Value = (ushort) (0);
                        } 
                    
                    else 
                        {
                        __context__.SourceCodeLine = 290;
                        ISENABLED  .Value = (ushort) (0);
                        __context__.SourceCodeLine = 291;
                        ISDISABLED  .Value = (ushort) (1);
                        } 
                    
                    } 
                
                
                }
            
            finally
            {
                ObjectFinallyHandler();
                }
            
            }
            
        /// <summary>
        /// Handles the SensorContact event and sets HASCONTACT and NOCONTACT. This handler has no
        /// DEVICETYPE check, so it writes its outputs for every type that raises the event.
        /// </summary>
        public void ONSENSORCONTACTCHANGED (Object __sender__, SPlusDeviceEventArgs ARGS)
        {
            SPlusDevice __PASSTHRU = ( SPlusDevice ) __sender__;
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                __context__.SourceCodeLine = 298;
                // The test is equality with 1, not greater than zero as in the other handlers.
                // HasContact = 1 gives HASCONTACT = 1, while 0 or any other value, such as 2,
                // gives NOCONTACT = 1.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ARGS . HasContact == 1) ))  ) 
                    { 
                    __context__.SourceCodeLine = 300;
                    HASCONTACT  .Value = (ushort) (1);
                    __context__.SourceCodeLine = 301;
                    NOCONTACT  .Value = (ushort) (0);
                    } 
                
                else 
                    {
                    __context__.SourceCodeLine = 305;
                    HASCONTACT  .Value = (ushort) (0);
                    __context__.SourceCodeLine = 306;
                    NOCONTACT  .Value = (ushort) (1);
                    } 
                
                
                }
            
            finally
            {
                ObjectFinallyHandler();
                }
            
            }
            
        /// <summary>
        /// Handles the LightLevel event for type 2 by copying the reported level to LIGHTLEVEL#.
        /// </summary>
        public void ONLIGHTLEVEL (Object __sender__, SPlusDeviceEventArgs ARGS)
        {
            SPlusDevice __PASSTHRU = ( SPlusDevice ) __sender__;
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                __context__.SourceCodeLine = 312;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (DEVICETYPE  .Value == 2) ))  ) 
                    { 
                    __context__.SourceCodeLine = 314;
                    LIGHTLEVEL__POUND__  .Value = (ushort) (ARGS . LightLevel);
                    } 
                
                
                }
            
            finally
            {
                ObjectFinallyHandler();
                }
            
            }
            
        /// <summary>
        /// Handles the SensorTemp event for type 2 by copying the reported temperature to
        /// SENSORTEMP#.
        /// </summary>
        public void ONSENSORTEMP (Object __sender__, SPlusDeviceEventArgs ARGS)
        {
            SPlusDevice __PASSTHRU = ( SPlusDevice ) __sender__;
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                __context__.SourceCodeLine = 320;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (DEVICETYPE  .Value == 2) ))  ) 
                    { 
                    __context__.SourceCodeLine = 322;
                    SENSORTEMP__POUND__  .Value = (ushort) (ARGS . SensorTemp);
                    } 
                
                
                }
            
            finally
            {
                ObjectFinallyHandler();
                }
            
            }
            
        /// <summary>
        /// Handles the BatteryLevel event. There is no type check, so any type that raises it
        /// updates BATTERYLEVEL#.
        /// </summary>
        public void ONBATTERYLEVEL (Object __sender__, SPlusDeviceEventArgs ARGS)
        {
            SPlusDevice __PASSTHRU = ( SPlusDevice ) __sender__;
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                __context__.SourceCodeLine = 328;
                BATTERYLEVEL__POUND__  .Value = (ushort) (ARGS . BatteryLevel);
                
                
                }
            
            finally
            {
                ObjectFinallyHandler();
                }
            
            }
            
        /// <summary>
        /// Runs on every change of BRIDGEID$ and calls Refresh with its text. This is the only
        /// place after startup that ISREGISTERED changes.
        /// </summary>
        private object BRIDGEID__DOLLAR___OnChange_0 (object __EventInfo__)
        {
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 140;
                // Refresh's return value is cast to ushort and written to a digital output. In
                // this code that return value alone decides whether ISREGISTERED goes high.
                ISREGISTERED  .Value = (ushort) (G_DEVICE.Refresh( BRIDGEID__DOLLAR__ .ToSimplSharpString() ));
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(__SignalEventArg__); }
            return this;
            
        }
        
    /// <summary>
    /// A push on GETSTATE asks the device for its state. Any results arrive later through the ON*
    /// event handlers, not through this method.
    /// </summary>
    private object GETSTATE_OnPush_1 (object __EventInfo__)
    {
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            __context__.SourceCodeLine = 145;
            G_DEVICE . GetState ( ) ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
/// <summary>
/// Together with ONOFF_OnRelease_3, this makes ONOFF a level input: the device is turned on when
/// the signal goes high and off when it goes low.
/// </summary>
private object ONOFF_OnPush_2 (object __EventInfo__)
{
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 151;
        G_DEVICE . SetOn ( ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Release half of the ONOFF pair; SetOff runs when ONOFF drops back to 0.
/// </summary>
private object ONOFF_OnRelease_3 (object __EventInfo__)
{
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 156;
        G_DEVICE . SetOff ( ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// SETON and SETOFF react only to a push, so releasing either one does nothing. Either can be used
/// alongside ONOFF, and whichever call comes last decides the state.
/// </summary>
private object SETON_OnPush_4 (object __EventInfo__)
{
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 161;
        G_DEVICE . SetOn ( ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Push-only counterpart to SETON.
/// </summary>
private object SETOFF_OnPush_5 (object __EventInfo__)
{
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 166;
        G_DEVICE . SetOff ( ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Sends the new BRIGHTNESS# value to the device and keeps it in G_BRI for the colour handlers.
/// </summary>
private object BRIGHTNESS__POUND___OnChange_6 (object __EventInfo__)
{
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 172;
        // G_BRI is stored before the call, so a colour command made afterwards sends this
        // brightness even if no brightness feedback has come back yet.
        G_BRI = (ushort) (BRIGHTNESS__POUND__  .UshortValue) ; 
        __context__.SourceCodeLine = 173;
        G_DEVICE . SetBrightness ( (ushort)( G_BRI )) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Sends the FADETIME100MS# value on each change. The value is passed through unscaled.
/// </summary>
private object FADETIME100MS__POUND___OnChange_7 (object __EventInfo__)
{
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 178;
        // The ushort input is widened to uint to match SetDurationTime, so the value range stays 0
        // to 65535.
        G_DEVICE . SetDurationTime ( (uint)( FADETIME100MS__POUND__  .UshortValue )) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Sends the cached brightness with the new colour temperature. For example, after BRIGHTNESS# =
/// 200, setting COLOURTEMPK# to 3000 calls SetColourTempK(200, 3000). The temperature itself is not
/// cached in this class.
/// </summary>
private object COLOURTEMPK__POUND___OnChange_8 (object __EventInfo__)
{
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 184;
        G_DEVICE . SetColourTempK ( (ushort)( G_BRI ) , (ushort)( COLOURTEMPK__POUND__  .UshortValue )) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Sends a full colour command when HUE# changes, combining the new hue with the cached brightness
/// and saturation.
/// </summary>
private object HUE__POUND___OnChange_9 (object __EventInfo__)
{
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 190;
        // ProcessLogic is called before the input is read and before G_HUE is updated.
        Functions.ProcessLogic ( ) ; 
        __context__.SourceCodeLine = 191;
        // Storing the hue lets a later saturation change send this hue with it.
        G_HUE = (ushort) (HUE__POUND__  .UshortValue) ; 
        __context__.SourceCodeLine = 192;
        // For example, with G_BRI = 150 and G_SAT = 80, setting HUE# to 1000 calls SetColour(150,
        // 1000, 80).
        G_DEVICE . SetColour ( (ushort)( G_BRI ) , (ushort)( HUE__POUND__  .UshortValue ) , (ushort)( G_SAT )) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Mirror of the hue handler. The new saturation is sent together with the cached brightness and
/// hue.
/// </summary>
private object SATURATION__POUND___OnChange_10 (object __EventInfo__)
{
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 197;
        Functions.ProcessLogic ( ) ; 
        __context__.SourceCodeLine = 198;
        G_SAT = (ushort) (SATURATION__POUND__  .UshortValue) ; 
        __context__.SourceCodeLine = 199;
        // For example, with G_BRI = 150 and G_HUE = 1000, setting SATURATION# to 40 calls
        // SetColour(150, 1000, 40).
        G_DEVICE . SetColour ( (ushort)( G_BRI ) , (ushort)( G_HUE ) , (ushort)( SATURATION__POUND__  .UshortValue )) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Together with ENABLEDDISABLED_OnRelease_12, this makes ENABLEDDISABLED a level input: enabled
/// while the signal is high, disabled when it goes low.
/// </summary>
private object ENABLEDDISABLED_OnPush_11 (object __EventInfo__)
{
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 205;
        G_DEVICE . SetEnabled ( ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Release half of the ENABLEDDISABLED pair.
/// </summary>
private object ENABLEDDISABLED_OnRelease_12 (object __EventInfo__)
{
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 210;
        G_DEVICE . SetDisabled ( ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// SETENABLED and SETDISABLED act only on a push. Whichever of these or ENABLEDDISABLED fires last
/// decides the requested state.
/// </summary>
private object SETENABLED_OnPush_13 (object __EventInfo__)
{
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 215;
        G_DEVICE . SetEnabled ( ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Push-only counterpart to SETENABLED.
/// </summary>
private object SETDISABLED_OnPush_14 (object __EventInfo__)
{
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 220;
        G_DEVICE . SetDisabled ( ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Startup sequence: clear ISREGISTERED, attach the feedback handlers to G_DEVICE, then call
/// Initialise. The handlers are attached before Initialise, so any event raised from then on
/// already has a handler.
/// </summary>
public override object FunctionMain (  object __obj__ ) 
    { 
        try
        {
            SplusExecutionContext __context__ = SplusFunctionMainStartCode();
            
        __context__.SourceCodeLine = 337;
        // The module starts out unregistered, and only a BRIDGEID$ change followed by Refresh can
        // set ISREGISTERED high.
        ISREGISTERED  .Value = (ushort) (0);
        __context__.SourceCodeLine = 339;
        // Each += runs inside its own Enter/Leave pair on the static lock. The finally block
        // releases the lock even if a subscription throws.
        try{ g_criticalSection .Enter (); G_DEVICE . LightSwitch += new SPlusDeviceEventHandler( ONLIGHTSWITCH ); } finally {g_criticalSection.Leave(); }
        __context__.SourceCodeLine = 340;
        try{ g_criticalSection .Enter (); G_DEVICE . LightBrightness += new SPlusDeviceEventHandler( ONLIGHTBRIGHTNESS ); } finally {g_criticalSection.Leave(); }
        __context__.SourceCodeLine = 341;
        try{ g_criticalSection .Enter (); G_DEVICE . LightColour += new SPlusDeviceEventHandler( ONLIGHTCOLOUR ); } finally {g_criticalSection.Leave(); }
        __context__.SourceCodeLine = 342;
        try{ g_criticalSection .Enter (); G_DEVICE . LightTemp += new SPlusDeviceEventHandler( ONLIGHTTEMP ); } finally {g_criticalSection.Leave(); }
        __context__.SourceCodeLine = 343;
        try{ g_criticalSection .Enter (); G_DEVICE . SensorEnabledChanged += new SPlusDeviceEventHandler( ONSENSORENABLEDCHANGED ); } finally {g_criticalSection.Leave(); }
        __context__.SourceCodeLine = 344;
        try{ g_criticalSection .Enter (); G_DEVICE . MotionDetected += new SPlusDeviceEventHandler( ONMOTIONDETECTED ); } finally {g_criticalSection.Leave(); }
        __context__.SourceCodeLine = 345;
        try{ g_criticalSection .Enter (); G_DEVICE . LightLevel += new SPlusDeviceEventHandler( ONLIGHTLEVEL ); } finally {g_criticalSection.Leave(); }
        __context__.SourceCodeLine = 346;
        try{ g_criticalSection .Enter (); G_DEVICE . SensorTemp += new SPlusDeviceEventHandler( ONSENSORTEMP ); } finally {g_criticalSection.Leave(); }
        __context__.SourceCodeLine = 347;
        try{ g_criticalSection .Enter (); G_DEVICE . BatteryLevel += new SPlusDeviceEventHandler( ONBATTERYLEVEL ); } finally {g_criticalSection.Leave(); }
        __context__.SourceCodeLine = 348;
        try{ g_criticalSection .Enter (); G_DEVICE . SensorContact += new SPlusDeviceEventHandler( ONSENSORCONTACTCHANGED ); } finally {g_criticalSection.Leave(); }
        __context__.SourceCodeLine = 350;
        // DEVICENAME and DEVICETYPE are the only values passed to the device at startup. The
        // bridge identifier arrives later through BRIDGEID$.
        G_DEVICE . Initialise ( DEVICENAME .ToSimplSharpString() , (ushort)( DEVICETYPE  .Value )) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(); }
    // Returns the object it was given, unchanged.
    return __obj__; 
}

/// <summary>
/// Returns 1 when obj is null and 0 otherwise, giving an integer result that can be used where S+
/// expects a number.
/// </summary>
public int IsNull( object obj )
{
        
    if ( obj != null )
    { 
        return 0;
    }
    
    else
    {
        return 1;
    }
        
    }

/// <summary>
/// Empty structure with no members, used as this module's NVRAM object.
/// </summary>
[SplusStructAttribute(-1, true, false)]
public class SplusNVRAM : SplusStructureBase
{

    public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
    
    
}

SplusNVRAM _SplusNVRAM = null;

    /// <summary>
    /// Builds each signal object with its index constant and registers it in the matching list. It
    /// then attaches the input handlers and finally hands over the NVRAM structure.
    /// </summary>
    public override void LogosSplusInitialize()
    {
        _SplusNVRAM = new SplusNVRAM( this );
        
        GETSTATE = new Crestron.Logos.SplusObjects.DigitalInput( GETSTATE__DigitalInput__, this );
        m_DigitalInputList.Add( GETSTATE__DigitalInput__, GETSTATE );
        
        ONOFF = new Crestron.Logos.SplusObjects.DigitalInput( ONOFF__DigitalInput__, this );
        m_DigitalInputList.Add( ONOFF__DigitalInput__, ONOFF );
        
        SETON = new Crestron.Logos.SplusObjects.DigitalInput( SETON__DigitalInput__, this );
        m_DigitalInputList.Add( SETON__DigitalInput__, SETON );
        
        SETOFF = new Crestron.Logos.SplusObjects.DigitalInput( SETOFF__DigitalInput__, this );
        m_DigitalInputList.Add( SETOFF__DigitalInput__, SETOFF );
        
        ENABLEDDISABLED = new Crestron.Logos.SplusObjects.DigitalInput( ENABLEDDISABLED__DigitalInput__, this );
        m_DigitalInputList.Add( ENABLEDDISABLED__DigitalInput__, ENABLEDDISABLED );
        
        SETENABLED = new Crestron.Logos.SplusObjects.DigitalInput( SETENABLED__DigitalInput__, this );
        m_DigitalInputList.Add( SETENABLED__DigitalInput__, SETENABLED );
        
        SETDISABLED = new Crestron.Logos.SplusObjects.DigitalInput( SETDISABLED__DigitalInput__, this );
        m_DigitalInputList.Add( SETDISABLED__DigitalInput__, SETDISABLED );
        
        ISREGISTERED = new Crestron.Logos.SplusObjects.DigitalOutput( ISREGISTERED__DigitalOutput__, this );
        m_DigitalOutputList.Add( ISREGISTERED__DigitalOutput__, ISREGISTERED );
        
        ISON = new Crestron.Logos.SplusObjects.DigitalOutput( ISON__DigitalOutput__, this );
        m_DigitalOutputList.Add( ISON__DigitalOutput__, ISON );
        
        ISOFF = new Crestron.Logos.SplusObjects.DigitalOutput( ISOFF__DigitalOutput__, this );
        m_DigitalOutputList.Add( ISOFF__DigitalOutput__, ISOFF );
        
        ISENABLED = new Crestron.Logos.SplusObjects.DigitalOutput( ISENABLED__DigitalOutput__, this );
        m_DigitalOutputList.Add( ISENABLED__DigitalOutput__, ISENABLED );
        
        ISDISABLED = new Crestron.Logos.SplusObjects.DigitalOutput( ISDISABLED__DigitalOutput__, this );
        m_DigitalOutputList.Add( ISDISABLED__DigitalOutput__, ISDISABLED );
        
        MOTIONDETECTED = new Crestron.Logos.SplusObjects.DigitalOutput( MOTIONDETECTED__DigitalOutput__, this );
        m_DigitalOutputList.Add( MOTIONDETECTED__DigitalOutput__, MOTIONDETECTED );
        
        HASCONTACT = new Crestron.Logos.SplusObjects.DigitalOutput( HASCONTACT__DigitalOutput__, this );
        m_DigitalOutputList.Add( HASCONTACT__DigitalOutput__, HASCONTACT );
        
        NOCONTACT = new Crestron.Logos.SplusObjects.DigitalOutput( NOCONTACT__DigitalOutput__, this );
        m_DigitalOutputList.Add( NOCONTACT__DigitalOutput__, NOCONTACT );
        
        BRIGHTNESS__POUND__ = new Crestron.Logos.SplusObjects.AnalogInput( BRIGHTNESS__POUND____AnalogSerialInput__, this );
        m_AnalogInputList.Add( BRIGHTNESS__POUND____AnalogSerialInput__, BRIGHTNESS__POUND__ );
        
        FADETIME100MS__POUND__ = new Crestron.Logos.SplusObjects.AnalogInput( FADETIME100MS__POUND____AnalogSerialInput__, this );
        m_AnalogInputList.Add( FADETIME100MS__POUND____AnalogSerialInput__, FADETIME100MS__POUND__ );
        
        COLOURTEMPK__POUND__ = new Crestron.Logos.SplusObjects.AnalogInput( COLOURTEMPK__POUND____AnalogSerialInput__, this );
        m_AnalogInputList.Add( COLOURTEMPK__POUND____AnalogSerialInput__, COLOURTEMPK__POUND__ );
        
        HUE__POUND__ = new Crestron.Logos.SplusObjects.AnalogInput( HUE__POUND____AnalogSerialInput__, this );
        m_AnalogInputList.Add( HUE__POUND____AnalogSerialInput__, HUE__POUND__ );
        
        SATURATION__POUND__ = new Crestron.Logos.SplusObjects.AnalogInput( SATURATION__POUND____AnalogSerialInput__, this );
        m_AnalogInputList.Add( SATURATION__POUND____AnalogSerialInput__, SATURATION__POUND__ );
        
        BRIGHTNESSFB__POUND__ = new Crestron.Logos.SplusObjects.AnalogOutput( BRIGHTNESSFB__POUND____AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( BRIGHTNESSFB__POUND____AnalogSerialOutput__, BRIGHTNESSFB__POUND__ );
        
        COLOURTEMPKFB__POUND__ = new Crestron.Logos.SplusObjects.AnalogOutput( COLOURTEMPKFB__POUND____AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( COLOURTEMPKFB__POUND____AnalogSerialOutput__, COLOURTEMPKFB__POUND__ );
        
        HUEFB__POUND__ = new Crestron.Logos.SplusObjects.AnalogOutput( HUEFB__POUND____AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( HUEFB__POUND____AnalogSerialOutput__, HUEFB__POUND__ );
        
        SATURATIONFB__POUND__ = new Crestron.Logos.SplusObjects.AnalogOutput( SATURATIONFB__POUND____AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( SATURATIONFB__POUND____AnalogSerialOutput__, SATURATIONFB__POUND__ );
        
        LIGHTLEVEL__POUND__ = new Crestron.Logos.SplusObjects.AnalogOutput( LIGHTLEVEL__POUND____AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( LIGHTLEVEL__POUND____AnalogSerialOutput__, LIGHTLEVEL__POUND__ );
        
        SENSORTEMP__POUND__ = new Crestron.Logos.SplusObjects.AnalogOutput( SENSORTEMP__POUND____AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( SENSORTEMP__POUND____AnalogSerialOutput__, SENSORTEMP__POUND__ );
        
        BATTERYLEVEL__POUND__ = new Crestron.Logos.SplusObjects.AnalogOutput( BATTERYLEVEL__POUND____AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( BATTERYLEVEL__POUND____AnalogSerialOutput__, BATTERYLEVEL__POUND__ );
        
        // The 100 passed here is the maximum length of the BRIDGEID$ string.
        BRIDGEID__DOLLAR__ = new Crestron.Logos.SplusObjects.StringInput( BRIDGEID__DOLLAR____AnalogSerialInput__, 100, this );
        m_StringInputList.Add( BRIDGEID__DOLLAR____AnalogSerialInput__, BRIDGEID__DOLLAR__ );
        
        
        DEVICETYPE = new Crestron.Logos.SplusObjects.UShortParameter( DEVICETYPE__Parameter__, this );
        m_ParameterList.Add( DEVICETYPE__Parameter__, DEVICETYPE );
        
        DEVICENAME = new Crestron.Logos.SplusObjects.StringParameter( DEVICENAME__Parameter__, this );
        m_ParameterList.Add( DEVICENAME__Parameter__, DEVICENAME );
        
        
        // Attaching the handlers after every signal object exists means no handler can fire while
        // a field it uses is still null.
        BRIDGEID__DOLLAR__.OnSerialChange.Add( new InputChangeHandlerWrapper( BRIDGEID__DOLLAR___OnChange_0, false ) );
        GETSTATE.OnDigitalPush.Add( new InputChangeHandlerWrapper( GETSTATE_OnPush_1, false ) );
        ONOFF.OnDigitalPush.Add( new InputChangeHandlerWrapper( ONOFF_OnPush_2, false ) );
        // ONOFF and ENABLEDDISABLED are the only inputs with both push and release handlers. The
        // other digital inputs react to a push only.
        ONOFF.OnDigitalRelease.Add( new InputChangeHandlerWrapper( ONOFF_OnRelease_3, false ) );
        SETON.OnDigitalPush.Add( new InputChangeHandlerWrapper( SETON_OnPush_4, false ) );
        SETOFF.OnDigitalPush.Add( new InputChangeHandlerWrapper( SETOFF_OnPush_5, false ) );
        BRIGHTNESS__POUND__.OnAnalogChange.Add( new InputChangeHandlerWrapper( BRIGHTNESS__POUND___OnChange_6, false ) );
        FADETIME100MS__POUND__.OnAnalogChange.Add( new InputChangeHandlerWrapper( FADETIME100MS__POUND___OnChange_7, false ) );
        COLOURTEMPK__POUND__.OnAnalogChange.Add( new InputChangeHandlerWrapper( COLOURTEMPK__POUND___OnChange_8, false ) );
        HUE__POUND__.OnAnalogChange.Add( new InputChangeHandlerWrapper( HUE__POUND___OnChange_9, false ) );
        SATURATION__POUND__.OnAnalogChange.Add( new InputChangeHandlerWrapper( SATURATION__POUND___OnChange_10, false ) );
        ENABLEDDISABLED.OnDigitalPush.Add( new InputChangeHandlerWrapper( ENABLEDDISABLED_OnPush_11, false ) );
        ENABLEDDISABLED.OnDigitalRelease.Add( new InputChangeHandlerWrapper( ENABLEDDISABLED_OnRelease_12, false ) );
        SETENABLED.OnDigitalPush.Add( new InputChangeHandlerWrapper( SETENABLED_OnPush_13, false ) );
        SETDISABLED.OnDigitalPush.Add( new InputChangeHandlerWrapper( SETDISABLED_OnPush_14, false ) );
        
        // Fills the NVRAM attribute list before the structure is assigned to NVRAM on the next
        // line.
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        NVRAM = _SplusNVRAM;
        
    }
    
    /// <summary>
    /// Creates the device object that FunctionMain and every input handler use, so this must run
    /// before any of them.
    /// </summary>
    public override void LogosSimplSharpInitialize()
    {
        G_DEVICE = new SPlusDevice();
        
        
    }
    
    /// <summary>
    /// Passes the instance name, reference ID and string encoding straight to the base class and
    /// does nothing else.
    /// </summary>
    public UserModuleClass_PHILIPS_HUE_DEVICE__ZENVATIX__V4_01 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    
    
    /// <summary>
    /// Signal indices. Digital inputs and digital outputs are numbered separately, each starting at
    /// 0, which is why GETSTATE and ISREGISTERED both use 0.
    /// </summary>
    const uint GETSTATE__DigitalInput__ = 0;
    const uint ISREGISTERED__DigitalOutput__ = 0;
    const uint ONOFF__DigitalInput__ = 1;
    const uint SETON__DigitalInput__ = 2;
    const uint SETOFF__DigitalInput__ = 3;
    const uint ISON__DigitalOutput__ = 1;
    const uint ISOFF__DigitalOutput__ = 2;
    const uint ENABLEDDISABLED__DigitalInput__ = 4;
    const uint SETENABLED__DigitalInput__ = 5;
    const uint SETDISABLED__DigitalInput__ = 6;
    const uint ISENABLED__DigitalOutput__ = 3;
    const uint ISDISABLED__DigitalOutput__ = 4;
    const uint MOTIONDETECTED__DigitalOutput__ = 5;
    const uint HASCONTACT__DigitalOutput__ = 6;
    const uint NOCONTACT__DigitalOutput__ = 7;
    /// <summary>
    /// Analog and string inputs share one sequence: BRIGHTNESS# to SATURATION# take 0 to 4, and
    /// BRIDGEID$ takes 5. Analog outputs have their own sequence from 0 to 6.
    /// </summary>
    const uint BRIGHTNESS__POUND____AnalogSerialInput__ = 0;
    const uint FADETIME100MS__POUND____AnalogSerialInput__ = 1;
    const uint BRIGHTNESSFB__POUND____AnalogSerialOutput__ = 0;
    const uint COLOURTEMPK__POUND____AnalogSerialInput__ = 2;
    const uint COLOURTEMPKFB__POUND____AnalogSerialOutput__ = 1;
    const uint HUE__POUND____AnalogSerialInput__ = 3;
    const uint SATURATION__POUND____AnalogSerialInput__ = 4;
    const uint HUEFB__POUND____AnalogSerialOutput__ = 2;
    const uint SATURATIONFB__POUND____AnalogSerialOutput__ = 3;
    const uint LIGHTLEVEL__POUND____AnalogSerialOutput__ = 4;
    const uint SENSORTEMP__POUND____AnalogSerialOutput__ = 5;
    const uint BATTERYLEVEL__POUND____AnalogSerialOutput__ = 6;
    const uint BRIDGEID__DOLLAR____AnalogSerialInput__ = 5;
    /// <summary>
    /// Parameter indices are used only for the parameter list in LogosSplusInitialize.
    /// </summary>
    const uint DEVICENAME__Parameter__ = 10;
    const uint DEVICETYPE__Parameter__ = 11;
    
    /// <summary>
    /// Wraps CEvent so that Reset, Set and Wait return 1 for true and 0 for false instead of bool.
    /// </summary>
    public class __CEvent__ : Crestron.SimplSharp.CEvent
    {
        public __CEvent__() : base() {}
        public new void Close() { base.Close(); }
        public new int Reset() { if (base.Reset()) return 1; else return 0; }
        public new int Set() { if (base.Set()) return 1; else return 0; }
        public new int Wait( int timeOutInMs ) { if (base.Wait( timeOutInMs )) return 1; else return 0; }
    }
    /// <summary>
    /// Wraps CMutex in the same way, with WaitForMutex returning 1 or 0.
    /// </summary>
    public class __CMutex__ : Crestron.SimplSharp.CMutex
    {
        public __CMutex__() : base() {}
        public new void Close() { base.Close(); }
        public new void ReleaseMutex() { base.ReleaseMutex(); }
        public new int WaitForMutex() { if (base.WaitForMutex()) return 1; else return 0; }
    }
    
}

}

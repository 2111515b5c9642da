/*
 * Enumerates controller inputs as named values: D-pad and stick directions for both sticks, four
 * face buttons with release entries, both triggers with up entries, bumpers, stick clicks, select
 * and start.
 */
using UnityEngine;

public enum ControllerInput
{
    DPadUp,
    DPadDown,
    DPadLeft,
    DPadRight,
    RightStickUp,
    RightStickDown,
    RightStickLeft,
    RightStickRight,
    LeftStickUp,
    LeftStickDown,
    LeftStickLeft,
    LeftStickRight,
    ButtonUp,
    ButtonUpRelease,
    ButtonDown,
    ButtonDownRelease,
    ButtonLeft,
    ButtonLeftRelease,
    ButtonRight,
    ButtonRightRelease,
    TriggerRight,
    TriggerRightUp,
    TriggerLeft,
    TriggerLeftUp,
    BumperRight,
    BumperLeft,
    ButtonLeftStick,
    ButtonRightStick,
    CntSelect,
    CntStart
}

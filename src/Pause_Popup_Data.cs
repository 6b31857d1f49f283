/*
 * An empty class; Pause_Popup reads nothing from its init data.
 */
using UnityEngine;

public class Pause_Popup_Data
{
    
}

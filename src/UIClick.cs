/*
 * Adds nothing to UIClickEvent; the component only inherits its behaviour.
 */
using UnityEngine;

public class UIClick : UIClickEvent
{

}

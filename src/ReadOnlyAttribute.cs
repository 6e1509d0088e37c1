/*
 * Marker attribute with no members, applied to the health field in Stats.
 */
using UnityEngine;





public  class ReadOnlyAttribute : PropertyAttribute
{

}

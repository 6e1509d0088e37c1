// Stands in for the outside screen-edge-arrow plugin (OffScreenStuff.OffScreenIndicator): keeps the targets it points at; draws nothing.
using System.Collections.Generic;
using UnityEngine;

namespace OffScreenStuff
{
    public class OffScreenIndicator : MonoBehaviour
    {
        public List<Transform> targets = new List<Transform>();

        public void AddIndicator(Transform target, int indicatorId) => targets.Add(target);

        public void RemoveIndicator(Transform target) => targets.Remove(target);
    }
}

using UnityEngine;

namespace Core.Utils
{
    public class BaseBehaviour : MonoBehaviour
    {
        protected virtual void Update()
        {
        }
    }
}

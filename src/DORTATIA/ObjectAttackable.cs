/*
 * Keeps the parent BaseObject's attackable targets in step with this object's sphere trigger,
 * adding objects that enter it and removing those that leave; Start looks up both components once.
 */
using UnityEngine;

namespace DORTATIA
{
    public class ObjectAttackable : MonoBehaviour
    {
        private BaseObject _baseObject;
        private SphereCollider _collider;

        /// <summary>
        /// Reads and writes the collider that Start finds, so it works only after Start has run.
        /// </summary>
        public float RADIUS
        {
            get
            {
                return _collider.radius;
            }
            set
            {
                _collider.radius = value;
            }
        }

        void Start()
        {
            _collider = this.gameObject.GetComponent<SphereCollider>();

            _baseObject = transform.parent.GetComponent<BaseObject>();
        }

        void OnTriggerEnter(Collider coll)
        {
            if(null != _baseObject)
            {
                _baseObject.AddAttackableTarget(coll.gameObject);
            }
        }

        void OnTriggerExit(Collider coll)
        {
            if(null != _baseObject)
            {
                _baseObject.RemoveAttackableTarget(coll.gameObject);
            }
        }
    }
}

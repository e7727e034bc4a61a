/*
 * Holds pet AI state for a pet object: ObjectAI creates one for pets and passes in the BaseObject,
 * which SetBaseObject stores, while InitAI and Update have empty bodies.
 */
using UnityEngine;

namespace DORTATIA
{
    public enum PET_AI_STATUS
    {
        PET_STATUS_IDLE ,
        PET_STATUS_TRACE ,
        PET_STATUS_ATTACK ,
        PET_STATUS_FEVER ,
        PET_STATUS_DIE ,
       
        /// <summary>
        /// Not a real status; it is the count that sizes petStatusArray.
        /// </summary>
        PET_STATUS_MAX ,
    }

	//PetAI.cs
	public class PetAI  : ScriptableObject  {
		
        int currentPetAIStatus;
        BaseObject baseObject;
        /// <summary>
        /// One flag per status, indexed by the PET_AI_STATUS value and sized by PET_STATUS_MAX.
        /// </summary>
        bool[] petStatusArray = new bool[(int)PET_AI_STATUS.PET_STATUS_MAX];

        public PetAI()
        {
        }

        public void InitAI()
        {
        }
        public void Update()
        {
            
        }

        public void SetBaseObject(BaseObject Obj)
        {
            baseObject = Obj;
        }
    }
}

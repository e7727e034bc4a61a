/*
 * Debug helper that survives scene loads. It shows one of three target-range indicators at a time,
 * tracks the local character's position and current process block as text, counts frames per
 * second, and rebuilds a device and performance summary every frame. Update drives all of this and
 * keeps fetching the character from GameObjectManager until one exists. The test character list
 * only feeds the count in the summary and is emptied by ReleaseAllCharacter.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DORTATIA
{
    public class GamehelperObject : MonoBehaviour
    {
        [SerializeField]
        private GameObject _TargetView_Circle;
        [SerializeField]
        private GameObject _TargetView_Square;
        [SerializeField]
        private GameObject _TargetView_Arc;

        private GameObject _MyCharacterObject;
        string _charPosX = "0";
        string _charPosY = "0";
        string _charPosZ = "0";
        string _PerfInfo = string.Empty;
        private Vector3 _charPos = new Vector3();
        List<GameObject> _testCharacterList;

        string baseCharacterString = "PerformanceTestModel/Prefab/mesh3000test";
        string baseMaterialString = "PerformanceTestModel/Materials/";
        string start_Head_Name = "H_MF_H_005";
        string start_Pants_Name = "H_MF_S_005";
        string start_wepon_Name = "H_WM_W_405";
        private string now_Head_Name = null;
        private string now_Pants_Name = null;
        private string now_wepon_Name = null;
        string baseAniName = "MW_[Skill_02]_test";
        string basestring;
        string numberstring;
        private float timeA;
        public int fps = 0;
        public int lastFPS = 0;
        
        private System.Text.StringBuilder strbuilderMe = new System.Text.StringBuilder();
        private static string RightArmPartsString = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/H_WM_W_405";
        private string processtring = "\nProcess:";
        private System.Text.StringBuilder strbuilder = new System.Text.StringBuilder();
        private bool isPerfInfo = false;
        private bool isCharacterInfo = false;

        private GameObject cube;

        /// <summary>
        /// Starts the first FPS window and creates a cube at the origin that also survives scene
        /// loads. Its collider is disabled so it never takes part in raycasts or collisions.
        /// </summary>
        void Awake()
        {
            timeA = Time.timeSinceLevelLoad;
            DontDestroyOnLoad(this.gameObject);
            _testCharacterList = new List<GameObject>();
            cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
            cube.transform.position = new Vector3(0, 0, 0);
            DontDestroyOnLoad(cube);
            BoxCollider col = cube.GetComponent<BoxCollider>();
            col.enabled = false;
        }

        /// <summary>
        /// Each of the three Set methods enables one indicator and hides the other two, so only the
        /// latest call's shape shows. The inspector references must be assigned.
        /// </summary>
        public void SetTargetViewCircle(Vector3 centerPos, Vector3 size)
        {
            _TargetView_Circle.SetActive(true);
            _TargetView_Square.SetActive(false);
            _TargetView_Arc.SetActive(false);

            _TargetView_Circle.transform.position = centerPos;
            _TargetView_Circle.transform.localScale = size;
        }

        public void SetTargetViewSquara(Vector3 centerPos, Vector3 forward, Vector3 size)
        {
            _TargetView_Circle.SetActive(false);
            _TargetView_Square.SetActive(true);
            _TargetView_Arc.SetActive(false);

            _TargetView_Square.transform.position = centerPos;
            _TargetView_Square.transform.forward = forward;
            _TargetView_Square.transform.localScale = size;
        }

        /// <summary>
        /// angle is handed to the MeshCircleTest2 component, which must be on the arc object.
        /// </summary>
        public void SetTargetViewArc(Vector3 centerPos, Vector3 forward, Vector3 size, float angle)
        {
            _TargetView_Circle.SetActive(false);
            _TargetView_Square.SetActive(false);
            _TargetView_Arc.SetActive(true);

            _TargetView_Arc.transform.position = centerPos;
            _TargetView_Arc.transform.forward = forward;
            _TargetView_Arc.transform.localScale = size;
            _TargetView_Arc.GetComponent<MeshCircleTest2>().SetArc(angle);
        }
        /// <summary>
        /// The null check skips entries already destroyed elsewhere; the list is cleared either
        /// way.
        /// </summary>
        private void ReleaseAllCharacter()
        {
            foreach(GameObject gameObject in _testCharacterList)
            {
                if (gameObject != null)
                {
                    GameObject.Destroy(gameObject);
                }
            }

            _testCharacterList.Clear();
        }
        
        private void CreateCharacters(int count = 2)
        {
        }

        /// <summary>
        /// Increments the three-digit number after a seven-character prefix and keeps the zero
        /// padding, e.g. "H_MF_H_005" gives "H_MF_H_006", and 999 gives "1000". Input shorter than
        /// ten characters, or without digits in those places, throws.
        /// </summary>
        private string NextResource(string input)
        {
            basestring = input.Substring(0, 7);
            numberstring = input.Substring(7, 3);
            int number = int.Parse(numberstring);
            number++;
            numberstring = number.ToString("D3");
            return basestring + numberstring;
        }

        private void Update()
        {
            SetPerfInfo();

            // Asks for MY_CHARACTER until it exists; a destroyed character compares equal to null,
            // so it is fetched again.
            if (_MyCharacterObject == null)
            {
                _MyCharacterObject = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
            }
            else
            {
                _charPos = _MyCharacterObject.transform.position;
                _charPosX = _charPos.x.ToString();
                _charPosY = _charPos.y.ToString();
                _charPosZ = _charPos.z.ToString();
            }

            // Counts frames in one-second windows of time since level load. The frame that closes
            // a window is added into lastFPS, then the count restarts.
            if (Time.timeSinceLevelLoad - timeA <= 1)
            {
                fps++;
            }
            else
            {
                lastFPS = fps + 1;
                timeA = Time.timeSinceLevelLoad;
                fps = 0;
            }
            if(_MyCharacterObject != null)
            {
                processtring = "\nProcess:";
                // Requires a BaseObject component on the character.
                processtring += _MyCharacterObject.GetComponent<BaseObject>().PROCESS.GetCurrentSequenceBlockType().ToString();
            }
        }

        private void SetPerfInfo()
        {
            // Character Count reports the test list's size, not the characters in the scene.
            _PerfInfo = "Vendor:" + SystemInfo.graphicsDeviceVendor
                + " Device Ver:" + SystemInfo.graphicsDeviceVersion
                + " GPU Mem:" + SystemInfo.graphicsMemorySize
                + " PixelFillrate:" + SystemInfo.graphicsPixelFillrate
                + " System Mem:" + SystemInfo.systemMemorySize
                + " Max Texture Size:" + SystemInfo.maxTextureSize
                + " FPS:" + lastFPS
                + " Character Count:" + _testCharacterList.Count.ToString();
        }
    }
}

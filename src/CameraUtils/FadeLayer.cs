/*
 * Fades a full-screen quad toward a target alpha. Awake and Start store the newest instance in a
 * static for GetLastestInstance. The mesh is built in Start, or later in FixedUpdate if it is
 * still missing. Each FixedUpdate moves the current alpha a fifth of the way toward the value set
 * through TargetAlpha and writes it to the material's _Color. Because _currentAlpha starts at 1
 * and _targetAlpha at 0, a new layer fades from black to clear unless TargetAlpha is set.
 */
using UnityEngine;

namespace CameraUtils
{
	public class FadeLayer : MonoBehaviour
	{
        float _targetAlpha;
        float _currentAlpha = 1.0f;

		public FadeLayer ()
		{
		}

        Mesh _mesh = null;

        float width  = 3000; // The width of the camera view.
        float height = 3000; // The height of the camera view.

        /// <summary>
        /// Every Awake and Start overwrites this, so with several layers it holds whichever ran
        /// last.
        /// </summary>
        private static FadeLayer _lastestLayer = null;
		public static FadeLayer GetLastestInstance()
		{
			return _lastestLayer;
		}
		
        public float TargetAlpha
        {
            set
            {
                _targetAlpha = value;
            }
        }

        public float CurrentAlpha
        {
            get
            {
                return _currentAlpha;
            }
        }

        public bool IsBlackedOut
        {
            get
            {
                // The easing only approaches its target and stops within 0.01 of it, so a fade
                // toward 1 counts as black once it passes 0.95.
                return _currentAlpha > 0.95f;
            }
        }
        
		
		void Awake()
		{
			_lastestLayer = this;
		}

        void Start()
        {
            _lastestLayer = this;
			CreateMesh();
		}

        void FixedUpdate()
        {
            if (_mesh == null)
            {
                CreateMesh();
            }

            if (Mathf.Abs(_currentAlpha - _targetAlpha) > 0.01f)
            {
                UpdateColor();
            }
        }

        void CreateMesh()
        {
            _mesh = new Mesh();
            MeshFilter filter = GetComponent<MeshFilter>();
            filter.mesh = _mesh;

            Vector3[] vertices = new Vector3[4];

            vertices[0] = new Vector3(-width / 2, -height / 2, -990); // Bottom left  
            vertices[1] = new Vector3(width / 2, -height / 2, -990); // Bottom right 
            vertices[2] = new Vector3(-width / 2, height / 2, -990); // Top left 
            vertices[3] = new Vector3(width / 2, height / 2, -990); // Top right

            _mesh.vertices = vertices;

            int[] tri = new int[6];

            tri[0] = 0;
            tri[1] = 2;
            tri[2] = 1;

            tri[3] = 2;
            tri[4] = 3;
            tri[5] = 1;

            _mesh.triangles = tri;

            Vector2[] uv = new Vector2[4];

            uv[0] = new Vector2(0, 0);
            uv[1] = new Vector2(1, 0);
            uv[2] = new Vector2(0, 1);
            uv[3] = new Vector2(1, 1);

            _mesh.uv = uv;


        }

        void UpdateColor()
        {
            // Each fixed step closes a fifth of the remaining gap; going from 1 toward 0 gives
            // 0.8, 0.64, 0.512 and so on.
            _currentAlpha += (_targetAlpha - _currentAlpha) / 5f;
            this.renderer.material.SetColor( "_Color", new Color(1, 1, 1, _currentAlpha));
        }
	}
//end of namespace scope	
}

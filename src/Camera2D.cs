/*
 * Pans and pinch-zooms an orthographic 2D camera over a level and keeps its view inside the
 * collider bounds of the level objects container. Start checks the required references, and
 * SetupCamera derives the zoom range from the container's width. Each Update then smooths input
 * into _touchOffset, applies zoom and movement only on level 0, copies _cameraPos to cameraParent
 * and clamps it in FitInBounds. An optional scrollbar drives the vertical position while the
 * camera is idle and is updated from that position while it moves.
 */
using UnityEngine;

	public class Camera2D : MonoSingleton< Camera2D >
	{
		/// <summary>
		/// Assigned in Start, so it refers to the last instance started; CameraIndependent reads
		/// zoom through it.
		/// </summary>
		public static Camera2D lastCamera;

		public GameObject _levelObjectsContainer;
		public Transform	cameraParent;
		
		public float	moveSpeed		=	2.0f;
		public float	maxZoom			=	1.0f;
		public float	minRelativeZoom	=	0.3f;
		public float	zoomSpeed		=	0.5f;

		public float	_slideOutTime	=	0.6f;
		public float 	_slideRollSpeed	=	2f;

		public bool		freezed			=	false;
		public bool		freezeX			=	false;
		public bool		freezeY			=	false;
		public bool 	zoomed			=	false;
		public bool 	moved				=	false;

		/// <summary>
		/// Applied once as local Y in the first Update when level 0 was current at Start.
		/// </summary>
		public static float lastMapCameraY = 1147.796f;
		
		public tk2dUIScrollbar scrollbar;

		private bool 		_activateMovedTimer	= 	false;
		private float		_movedTimer			=	0f;

		private TouchController _touch;
		private Camera			_camera;
		private Vector3			_offset;
		private Vector3			_cameraPos;
		private Vector2			_touchOffset;
		/// <summary>
		/// Orthographic size; SetupCamera and CheckForZoom scale by 768, and CameraIndependent
		/// divides by it for unit scale.
		/// </summary>
		private float 			_zoom				=	768f;
		
		private Bounds 			_cameraBounds		=	new Bounds();
		
		private float 			_maxOrthoSize;
		private float 			_minOrthoSize;
        public bool             zoomable            =   true;

		private CameraUtils.FadeLayer _fadeLayer;

		public float zoom
		{
			get
			{
				return _zoom;
			}
		}
		
		public Vector2 TouchOffset
		{
			get
			{
				return _touchOffset;
			}
			set
			{
				_touchOffset = value;
			}
		}

		void Awake()
		{
			if( _fadeLayer == null )
			{
				GameObject fadeLayer = (GameObject)Instantiate( Resources.Load( "Fade" ) );
				fadeLayer.transform.parent = transform;
				fadeLayer.transform.localPosition = Vector3.zero;

				_fadeLayer = fadeLayer.GetComponent< CameraUtils.FadeLayer >();
			}
		}

		void Start () 
		{
			lastCamera = this;

			_touch  = MonoSingleton< TouchController >.GetInstance();

			_camera = GetComponent< Camera >();
			// Each missing reference logs an error and returns before SetupCamera, so the zoom
			// range stays unset.
			if( _camera == null )
			{
				Debug.LogError( "Error, Camera component not assigned to GO!" );
				return;
			}

			if( cameraParent == null )
			{
				Debug.LogError( "Error, Camera Parent not assigned!" );
				return;
			}

			if( _levelObjectsContainer == null )
			{
				Debug.LogError( "Error, Level Objects Container not assigned!" );
				return;
			}

			SetupCamera();
			if(LevelHandler.getHandler().currentLevel == 0)
				_renewLocalY = true;

		}

		private void UpdateCameraBounds()
		{
			Vector3 screenMin = _camera.ViewportToWorldPoint( Vector3.zero );
			Vector3 screenMax = _camera.ViewportToWorldPoint( Vector3.one );
			
			// Only size.x is read, by SetupCamera; the corners are doubled, so a view spanning
			// world x -2 to 2 gives size.x 8.
			_cameraBounds.SetMinMax( new Vector3( screenMin.x, screenMax.y, 0 ) * 2, new Vector3( screenMax.x, screenMin.y, 0 ) * 2 );
		}


		private void SetupCamera()
		{
			UpdateCameraBounds();
			
			float cameraWidth = _cameraBounds.size.x * 0.5f;

			float limitWidth = _levelObjectsContainer.collider.bounds.size.x;
			
			// E.g. a container 16 wide and a cameraWidth of 4 give 4, so max is 3072 and min is (4
			// - 0.3) * 768 = 2841.6, which is then capped at 500.
			_maxOrthoSize  = limitWidth / cameraWidth;
			_minOrthoSize  = _maxOrthoSize - minRelativeZoom;
			

			_minOrthoSize *= 768f;
			_maxOrthoSize *= 768f;

			if( _minOrthoSize > 500f ) _minOrthoSize  = 500f;


			_cameraPos = _camera.transform.position;
			
			// Starts fully zoomed out.
			_camera.orthographicSize = _zoom = _maxOrthoSize;
		}
		
		bool _renewLocalY = false;
		void Update () 
		{
			if(_renewLocalY)
			{
				_renewLocalY = false;
				transform.localPosition = new Vector3(transform.localPosition.x,  lastMapCameraY, transform.localPosition.z);

			}
			UpdateCameraBounds();

			// Eases toward scaled input as new = (input + 3 * old) / 4, so a steady input of 40
			// gives 10, then 17.5; scaling by _zoom pans farther when zoomed out.
			_touchOffset 	= ( ( _touch.difference * moveSpeed * _zoom / 2.3f ) + _touchOffset + _touchOffset + _touchOffset ) / 4;

			if(Input.GetKey("down"))
				_touchOffset.y -= 10;
			if(Input.GetKey("up"))
				_touchOffset.y += 10;
			_touchOffset.y += Input.GetAxis("Mouse ScrollWheel") * -225f;

			// Tiny offsets snap to zero and clear moved, which hands vertical control back to the
			// scrollbar in FitInBounds.
			if( _touchOffset.magnitude < 1f ) 
			{
				_touchOffset = Vector2.zero;
				moved = false;
			}
			else
			{
				moved = true;
			}

			float viewHeight = 2 * _camera.orthographicSize;
			float viewWidth  = viewHeight * _camera.aspect;
			
			Vector2 halfSize = new Vector2( viewWidth * 0.5f, viewHeight * 0.5f );
			Bounds areaBounds = _levelObjectsContainer.collider.bounds;

			float delta;
			// Called on every level, but the zoom and movement it feeds run only on level 0.
			zoomed = _touch.PinchZoom( out delta );				

			if(LevelHandler.getHandler().currentLevel == 0)
			{
				CheckForZoom( delta );			
				if( _activateMovedTimer ) 
				{
					if( _movedTimer < _slideOutTime ) 
					{
						_movedTimer += Time.deltaTime;
					}
					else 
					{
						_movedTimer = 0f;
						_activateMovedTimer = false;
						moved = false;
					}
				}

				CheckForMovement( halfSize, areaBounds );
			}

			// The parent is moved, not the camera, and it gets _cameraPos before FitInBounds
			// clamps it, so a clamp shows on the next frame.
			cameraParent.position = _cameraPos;

			FitInBounds( halfSize, areaBounds );
		}

		private void FitInBounds( Vector2 _halfSize, Bounds _areaBounds )
		{
			float delta = 0.0f;
			
			// While idle, y closes a tenth of the gap to the scrollbar target each frame: a Value
			// of 0 aims at maxY and 1 aims at minY.
			if( scrollbar != null && !moved ) 
			{
				float minY = _areaBounds.min.y + _halfSize.y;
				float maxY = _areaBounds.max.y - _halfSize.y;
				
				_cameraPos.y += ( ( scrollbar.Value * minY + ( 1 - scrollbar.Value ) * maxY ) - _cameraPos.y ) / 10f;
			}
			
			// Keeps the view's half size inside the area; if the area is narrower than the view,
			// the max-side check runs last and wins.
			if( _cameraPos.x <= _areaBounds.min.x + _halfSize.x + delta )
			{
				_cameraPos.x = _areaBounds.min.x + _halfSize.x + delta;
			}
			
			if( _cameraPos.x >= _areaBounds.max.x - _halfSize.x - delta )
			{
				_cameraPos.x = _areaBounds.max.x - _halfSize.x - delta;
			}
			
			if( _cameraPos.y <= _areaBounds.min.y + _halfSize.y + delta )
			{
				_cameraPos.y = _areaBounds.min.y + _halfSize.y + delta;
			}
			
			if( _cameraPos.y >= _areaBounds.max.y - _halfSize.y - delta )
			{
				_cameraPos.y = _areaBounds.max.y - _halfSize.y - delta;
			}

			if( scrollbar != null && moved ) 
			{
				float minY = _areaBounds.min.y + _halfSize.y;
				float maxY = _areaBounds.max.y - _halfSize.y;
				
				// Inverse of the idle mapping: with minY 0 and maxY 200, a y of 50 gives 0.75.
				float val = 1 - ( ( _cameraPos.y - minY ) / ( maxY - minY ) );
				scrollbar.SetScrollPercentWithoutEvent( val );
			}
		}
		
		private void CheckForMovement( Vector2 _halfSize, Bounds _areaBounds )
		{
			// No panning while an object is dragged, the camera is frozen or UI controls are
			// visible.
			if( CustomMouseManager.objectInDrag == null && !freezed &&  !MonoSingletonPersistent<InterfaceHandler>.GetInstance().UIControllsVisible ) {

				if( !freezeX ) {
					// The camera moves opposite to the offset; a step is taken only when the
					// camera is not already at that edge, and the result is then clamped to it.
					if( _touchOffset.x < 0 )
					{
						if( _cameraPos.x < _areaBounds.max.x - _halfSize.x )
						{
							_cameraPos.x -= _touchOffset.x;
						}
						
						if( _cameraPos.x >= _areaBounds.max.x - _halfSize.x )
						{
							_cameraPos.x = _areaBounds.max.x - _halfSize.x;
						}
					}
					else if( _touchOffset.x > 0 )
					{
						if( _cameraPos.x > _areaBounds.min.x + _halfSize.x )
						{
							_cameraPos.x -= _touchOffset.x;
						}
						
						if( _cameraPos.x <= _areaBounds.min.x + _halfSize.x )
						{
							_cameraPos.x = _areaBounds.min.x + _halfSize.x;
						}
					}
				}

				if( !freezeY ) {
					if( _touchOffset.y < 0 )
					{
						if( _cameraPos.y < _areaBounds.max.y - _halfSize.y )
						{
							_cameraPos.y -= _touchOffset.y;
						}
						
						if( _cameraPos.y >= _areaBounds.max.y - _halfSize.y )
						{
							_cameraPos.y = _areaBounds.max.y - _halfSize.y;
						}
					}
					else if( _touchOffset.y > 0 )
					{
						if( _cameraPos.y > _areaBounds.min.y + _halfSize.y )
						{
							_cameraPos.y -= _touchOffset.y;
						}
						
						if( _cameraPos.y <= _areaBounds.min.y + _halfSize.y )
						{
							_cameraPos.y = _areaBounds.min.y + _halfSize.y;
						}
					}
				}
			}
		}
		
		
		private void CheckForZoom( float _delta )
		{
		
			if( zoomed && !freezed && zoomable && !MonoSingletonPersistent<InterfaceHandler>.GetInstance().UIControllsVisible) 
			{
				// A negative delta shrinks the size toward _minOrthoSize; a delta of -0.1 with
				// zoomSpeed 0.5 steps by -38.4 before clamping.
				if( _delta < 0 )
				{
					if( _zoom > _minOrthoSize ) {
						_zoom += _delta * zoomSpeed * 768;
					}

					if( _zoom < _minOrthoSize ) {
						_zoom  = _minOrthoSize;
					}

				}
				else
				{
					if( _zoom < _maxOrthoSize ) {
						_zoom += _delta * zoomSpeed * 768;
					}
					
					if( _zoom > _maxOrthoSize ) {
						_zoom  = _maxOrthoSize;
					}
				}

				_camera.orthographicSize = _zoom;
            }
		}

		private void FixedUpdate()
		{
		}
	}

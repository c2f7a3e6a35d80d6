using UnityEngine;

/// <summary>
/// #Script Name : MainCameraControl.cs
/// Description : 카메라 컨트롤 스크립트
/// </summary>
public class MainCameraControl : MonoBehaviour {

	/// <summary>
	/// Instances this instance.
	/// </summary>
	private static MainCameraControl _instance;
	public Camera m_cMainCamera;

	/// <summary> 컨트롤 타입 </summary>
	public enum CONTROLTYPE
	{ 
		/// <summary> 카메라 조정 </summary>
		CAMERA = 0,
		/// <summary>배치 조정</summary> 
		DISPOSE,	
    }
	/// <summary> 현재 컨트롤 타입 </summary>
	[HideInInspector]
	public CONTROLTYPE m_eControlType;

	public CameraIconClick m_pCameraUI;

	public static MainCameraControl instance
	{
		get
		{
			return _instance;
		}
	}

	void Awake()
	{
	}
	// Use this for initialization
	void Start () 
	{		
		//인스턴스 처리
		if(true == _instance)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			_instance = this;
		}

		//조정 타입
		this.m_eControlType = CONTROLTYPE.CAMERA;
	}
	
	// Update is called once per frame
	void Update () 
	{
		//화면이 비활성화 되있으면  리턴
		if(null != PlayScene.instance)
		{
			// While the shop or upgrade screen is open, zoom, rotation and drag all stop. Both
			// fields must be set whenever PlayScene exists.
			if(true == PlayScene.instance.m_pShop.gameObject.active)
				return;
			if(true == PlayScene.instance.m_pUpgrade.gameObject.active)
				return;
		}
		// Zoom runs first, so on the frame two fingers drop to one it can restart the drag before
		// ProcessInput reads that touch.
		ZoomInOut();
		ProcessInput();
	}

	
	public float m_fAngleSpeed = 5.0f;
	public float m_fRotationYSpeed = 1.0f;
	
	private Vector2 m_curDist;
	private Vector2 m_prevDist;
	
	private float minPinchSpeed = 1.0f;
	
	private float speed = 20.0f;
	
	private float touchDeleta = 0;
	
	float speedTouch0 = 0.0f;
	float speedTouch1 = 0.0f;
	public string text;



	private int oldTouchCount = 0;
	
	
	void OnGUI()
	{
		//화면이 비활성화 되있으면  리턴
		if(null != PlayScene.instance)
		{
			if(true == PlayScene.instance.m_pShop.gameObject.active)
				return;
			if(true == PlayScene.instance.m_pUpgrade.gameObject.active)
				return;
		}
		SmoothFollow pTemp = (SmoothFollow)GetComponent(typeof(SmoothFollow));
	}
	/// <summary>
	/// Reads Event.current, so it is only meaningful when called during OnGUI.
	/// </summary>
	private void ProcessMouseInput() 
	{
		if(!Event.current.isMouse)
			return;
		
		Vector2 inputPos = Event.current.mousePosition;
		SmoothFollow script = (SmoothFollow)GetComponent(typeof(SmoothFollow));
		if(null == script)
			return;
		
		switch(Event.current.type) {
		case EventType.MouseDown:
			script.DragStart(inputPos);
			break;
		case EventType.MouseUp:
			script.DragEnd();
			break;
		case EventType.MouseDrag:
			script.Drag(inputPos);
			break;
		}
	}
	
	private void ProcessInput() 
	{
		if(Input.touchCount > 0)
		{
			SmoothFollow script = (SmoothFollow)GetComponent(typeof(SmoothFollow));
			if(null == script)
				return;
			if(Input.touchCount == 1)
			{
				Touch input = Input.GetTouch(0);
				
				// Y is flipped to a top-left origin to match Event.mousePosition. For example,
				// with a screen height of 1280 a touch at y 1000 becomes 280.
				Vector2 pos = new Vector2(input.position.x,Screen.height-input.position.y);
				
				switch(input.phase) {
				case TouchPhase.Ended:
					script.DragEnd();
					break;
				case TouchPhase.Began:
					script.DragStart(pos);
					break;
				case TouchPhase.Moved:
					script.Drag(pos);
					break;
				}
			}
		}
	}

	/// <summary> 카메라 타입 변경 </summary>
	void ChangeCameraState()
	{
		if(CONTROLTYPE.CAMERA == m_eControlType)
			PlayScene.instance.m_pStageInfo.SetCameraMode(CONTROLTYPE.DISPOSE);
		else
			PlayScene.instance.m_pStageInfo.SetCameraMode(CONTROLTYPE.CAMERA);
	}
	/// <summary> 줌 인 아웃 </summary>
	void ZoomInOut()
	{
		if(2 == Input.touchCount)
		{
			m_curDist = Input.GetTouch(0).position - Input.GetTouch(1).position; //current distance between finger touches
			// The previous finger positions are rebuilt from this frame's deltaPosition.
			m_prevDist = ((Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition)); //difference in previous locations using delta positions

			//가로 세로비율만큼 수정
			m_curDist = new Vector2(m_curDist.x*0.9f,m_curDist.y);
			// Horizontal spread counts for 90 percent. For example, the current gap (100,0)
			// becomes 90 and the previous gap (80,0) becomes 72, so touchDeleta is (90-72)*0.5 =
			// 9.
			m_prevDist = new Vector2(m_prevDist.x*0.9f,m_prevDist.y);

			//이동 벡터의 길이 -> 스칼라 값 계산
			touchDeleta = (m_curDist.magnitude - m_prevDist.magnitude)*0.5f;
			
			
			//회전처리
			SmoothFollow script = (SmoothFollow)GetComponent(typeof(SmoothFollow));
			
			//두 손가락 모두 1 초과로 움직여야만 angle 적용
			if(1 < Input.GetTouch(0).deltaPosition.magnitude)
			{
				// Tilt applies only when both fingers moved more than 1 pixel. Vertical deltas of
				// 3 and 4 with a speed of 1 give an angle of 7.
				if(1 < Input.GetTouch(1).deltaPosition.magnitude)
				{
					float angle = (Input.GetTouch(0).deltaPosition.y +Input.GetTouch(1).deltaPosition.y)*m_fRotationYSpeed;
					script.SetAngle(angle);
				}
			}
			
			// Twist is the angle between the old and new finger vectors, scaled by m_fAngleSpeed.
			float angleTemp = NGMath.Angle180(m_curDist, m_prevDist)*m_fAngleSpeed;
			script.SetRotationY(angleTemp);
			
			
			oldTouchCount = 2;
			text = "angle = " + angleTemp;


			// Spreading the fingers makes touchDeleta positive, so the distance shrinks and the
			// camera zooms in.
			script.ChangeDistance(script.GetDistance()-touchDeleta);
		}
		else if(1 == Input.touchCount)
		{
			SmoothFollow script = (SmoothFollow)GetComponent(typeof(SmoothFollow));
			// After a two-finger gesture, dragging restarts at the remaining finger so the camera
			// does not jump.
			if(2== oldTouchCount)
			{
				Touch input = Input.GetTouch(0);
				Vector2 pos = new Vector2(input.position.x,Screen.height-input.position.y);
				script.DragStart(pos);
			}
			oldTouchCount = 1;
		}
		else
		{
			// Zero touches, or three or more, reset the count.
			oldTouchCount = 0;
		}
	}
}

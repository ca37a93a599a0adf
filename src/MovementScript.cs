/*
 * Moves a first-person CharacterController from keyboard input: each frame it samples the ground
 * and a head-clearance box, picks speed, run and crouch state, builds a normalized direction and
 * applies it with hand-integrated vertical velocity in one Move call. Crouching halves the
 * controller's height, lowers its center and eases the camera down. Standing back up is refused
 * while the box above the head overlaps anything other than this object or its children.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class MovementScript : MonoBehaviour
{
   [Tooltip("角色控制器")]
   public CharacterController characterController;

   //玩家移动的左右变化量
   private float horizontal;
   //玩家移动前后变化量
   private float vertical;


   //头部检测位置
   [Header("头顶检测")]
   [Tooltip("头顶检测位置")]
   public Transform headCheck;
   //判断玩家站起来是否存在障碍物
   [Tooltip("判断玩家是否可以站立")]
   private bool isCanStand;

    //玩家移动的方向
    [Tooltip("角色移动的方向")]
    private Vector3 moveDirection;

    //玩家移动速度
    [Tooltip("当前速度")]
    private float speed;

    //玩家是否是奔跑状态
    [Tooltip("是否奔跑")]
    private bool isRun;

    
    //玩家站在地面判定
    [Header("地面检测")]
    [Tooltip("是否在地面")]
    private bool isGround;


        //下坠速度变化量
        private float _verticalVelocity;

        //重力加速度
        [Tooltip("重力加速度")]
        private float Gravity = -19.8f;
   

   //当前相机的高度
   [Tooltip("当前摄像机的高度")]
   private float height;
     //摄像机高度变化的平滑值
   [Tooltip("摄像机高度变化的平滑值")]
   public float interpolationSpeed = 10f;

   //初始相机的位置
   [Tooltip("当前摄像机的位置")]
   private Vector3 cameraLocalPosition;


   [Header("移动")]
   //玩家移动速度
    [Tooltip("角色行走的速度")]
    public float walkSpeed = 6f;

    //玩家移动速度
    [Tooltip("角色奔跑的速度")]
    public float runSpeed = 9f;


   [Header("相机")]
   //相机
   [Tooltip("摄像机相机")]
   public  Transform mainCamera;



    //玩家下蹲速度
    [Tooltip("角色下蹲的速度")]
    public float crouchSpeed = 3f;

    //玩家检测的盒子半长半宽半高
    [Tooltip("盒子半长、半宽、半高")]
    public Vector3 halfExtents = new Vector3(0.4f, 0.5f, 0.4f);

    [Header("跳跃")]
    [Tooltip("角色跳跃的高度")]
    public float jumpHeight = 2.5f;

    [Header("下蹲")]
    [Tooltip("下蹲时候的玩家高度")]
    private float crouchHeight;

    [Tooltip("判断玩家是否在下蹲")]
    private bool isCrouching;

    [Tooltip("正常站立时玩家高度")]
    private float standHeight;
   void Start()
    {
        // Crouched height is half of standing, e.g. a controller 2 high crouches to 1.
        standHeight=characterController.height;
        crouchHeight=standHeight/2f;

       //初始化相机的位置  
       cameraLocalPosition=mainCamera.localPosition;
       // The camera's starting local position stays the standing eye point; the crouched Y and
       // every X/Z write are derived from it.
       height=cameraLocalPosition.y;

       speed=walkSpeed;

    }

    void Update()
    {

        horizontal =Input.GetAxis("Horizontal");
        vertical=Input.GetAxis("Vertical");


        isGround=characterController.isGrounded;
        isCanStand=CanStand();

        // SetSpeed runs before SetRun and SetCrouch, so it uses the isRun and isCrouching left by
        // the previous frame.
        SetSpeed();
        SetRun();
        SetCrouch();
        SetMove();
        SetJump();
        
    }

    //设置速度
    void SetSpeed()
    {
        if(isRun)
        {
            speed=runSpeed;
        }
        else if(isCrouching)
        {
            speed=crouchSpeed;
        }
        else{
            speed=walkSpeed;
        }

    }

    //设置奔跑
    void SetRun()
    {
        if(Input.GetKey(KeyCode.LeftShift)&&!isCrouching)
        {
            isRun=true;
        }
        else{
            isRun=false;
        }


    }

    //设置下蹲
    void SetCrouch( )
    {
        if(Input.GetKey(KeyCode.LeftControl))
        {
            Crouch(true);
        }
        else{
            Crouch(false);
        }
    }

    //设置移动
    void SetMove()
    {
         //物体当前的右侧方向(transform.right)*速度
        //物体当前的前方方向(transform.forward)*速度
        //两者方向相加
        moveDirection=transform.right*horizontal+transform.forward*vertical;
        //规格化方向向量
        moveDirection=moveDirection.normalized;
           
    }
    void SetJump()
    {
        //玩家跳跃
        bool jump=Input.GetButtonDown("Jump");
        if(jump)
        {
            print ("jump!");
        }


        //玩家落地
        if(isGround)
        {
            // While grounded, a falling velocity is clamped to a small -2 instead of 0 so the
            // controller keeps being pushed into the floor.
            if(_verticalVelocity<0f)
            {
                _verticalVelocity=-2f;
            }
            // With Gravity -19.8 and jumpHeight 2.5 this gives sqrt(99), about 9.95 units per
            // second upward.
            if(jump)
            {
                // Initial speed v = sqrt(-2 g h) reaches jumpHeight.
                _verticalVelocity=Mathf.Sqrt(-2f*Gravity*jumpHeight);
            }
        }
        else{
            // Gravity accumulates only in the air, e.g. -19.8 × 0.02 s adds about -0.4 per frame.
            _verticalVelocity += Gravity*Time.deltaTime;
        }

        // Horizontal speed and vertical velocity are both scaled by deltaTime and sent in a single
        // Move, which also refreshes isGrounded for the next frame.
        characterController.Move(moveDirection*speed*Time.deltaTime+new Vector3(0,_verticalVelocity,0)*Time.deltaTime);

    }


   //修改下蹲的状态
   public void Crouch(bool newCrouching)
   {
       //要站起来但头顶有障碍物就直接返回
       if(!newCrouching && !isCanStand)
       {
           return;
       }

       isCrouching=newCrouching;
       //玩家当前高度
       float targetHeight=isCrouching?crouchHeight:standHeight;



       // Crouch runs every frame, so an unchanged state gives heightDiff 0 and leaves height and
       // center untouched; going from 2 to 1 lowers the center by 0.5 so the controller's bottom
       // stays put.
       float heightDiff = targetHeight - characterController.height;

       //改变玩家的高度
       characterController.height=targetHeight;

       //改变玩家的中心点
       characterController.center += new Vector3(0, heightDiff/2, 0);

       //更新相机的高度
       float cameraY = isCrouching ? ((cameraLocalPosition.y/2) + characterController.center.y) : cameraLocalPosition.y;  // 直接使用计算后的相机Y位置
       
       // The camera closes a fraction of the gap per call: speed 10 at 0.02 s moves it 20% closer,
       // and the easing pauses on frames where standing up is refused.
       height = Mathf.Lerp(height,cameraY,interpolationSpeed*Time.deltaTime);
       
       //设置相机的高度
       mainCamera.localPosition=new Vector3(cameraLocalPosition.x,height,cameraLocalPosition.z);
     


   }

   private bool CanStand()
   {
       // Any collider in the box centered on headCheck with these half extents can block standing;
       // an empty result means standing is allowed.
       Collider[] results = Physics.OverlapBox(headCheck.position, halfExtents);
       
       foreach (var result in results)
       {
           if (result.gameObject != gameObject && !IsChildOf(result.transform, transform))
               return false;
       }
       
       return true;
   }
   /// <summary>
   /// Walks up the parent chain from child, so a transform counts as its own child.
   /// </summary>
   private bool IsChildOf(Transform child, Transform parent)
   {
       while (child != null)
       {
           if (child == parent)
               return true;
           child = child.parent;
       }
       return false;
   }
   
   private void OnDrawGizmos()
   {
       Gizmos.color = Color.red;
       Gizmos.DrawWireCube(headCheck.position, halfExtents*2f);
   }

}

/*
 * The central player controller and HUD, driven by gam: 0 is peace mode with the animal camera, 1
 * is ranged shooting, 2 is the hammer. Each frame in mode 1, huanwuqi derives fire cooldown,
 * damage, projectile speed and ammo cost from choose, and copies damage and speed onto the zidan
 * prefab's attack component. Update then refreshes the HUD and spawns heal or damage effects by
 * comparing hp with the last frame. It also handles the pause, death, map, light, reload and quit
 * keys, fires through the screen center and picks up ammo crates. tim is the shared cooldown for
 * both weapons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using TMPro;

public class controll : MonoBehaviour
{
    public float givspeed=2f;
    public Transform weapon;
    public GameObject zidan;
    public int gam=1;
    public GameObject dongwu;

    public Transform shouji;
    public Camera cam;
    public Camera dongw;
    public TextMeshProUGUI state,youxi,shengli;
    public GameObject die;
    public GameObject score;
    Ray ray;
    int num_zidan;

    public Mesh[] sh = new Mesh[5];
    public Material[] zid = new Material[5];
    public GameObject[] texiao = new GameObject[5];

    public int hp ;

    public Vector3 texiaopianyi;
    public GameObject[] xueliang = new GameObject[2];

    public GameObject wuqi;
    public GameObject hammer;
    public Mesh super;
    public Material superr;
    public GameObject supergongji;

    public GameObject light;
    public GameObject jinzhan;
    bool lightOn;
    public GameObject superpeople;

    public int choose;

    public GameObject shijie;
    int shijiao;

    public TextMeshProUGUI wuqii;

    float last_hp;
    int lianfa;
    // Start is called before the first frame update
    void Start()
    {
        // Locks the cursor; shots and hammer blows aim at the screen center, not at the pointer.
        Cursor.lockState =CursorLockMode.Locked;
        num_zidan=200;
        hp = 100;
        die.SetActive(false);
        shijie.SetActive(false);
        dongwu.SetActive(false);
        cam.gameObject.SetActive(true);
        jinzhan.SetActive(false);

        lianfa=0;

        lightOn=true;
    }
    float shesu,hurt,speed;
    int xiaohao;
    void huanwuqi(){
        // Stats are set only in ranged mode; hammer and peace modes keep the last ranged values.
        if(gam==1){
            // Once the super weapon is set, the choice below no longer overrides it.
            if(hurt!=99999){
            if(choose==0){
                shesu=0.5f;
                hurt=10f;
                speed=10f;
                xiaohao=10;
            }
            else if(choose==1){
                shesu=0f;
                hurt=20f;
                speed=20f;
                xiaohao=20;
            }
            else if(choose==2){
                shesu=1f;
                hurt=40f;
                speed=5f;
                xiaohao=50;
            }
            else if(choose==3){
                hurt=1f;
                speed=15f;
                xiaohao=0;
                shesu=0.2f;
            }
            else if(choose==4){
                hurt=15f;
                speed=15f;
                xiaohao=5;shesu=0.5f;
            }
            }
            // From level 5 the super weapon overrides every choice, once: hp 1000 and one effect.
            if(score.GetComponent<score>().level>=5&&hurt!=99999){
            hp = 1000;
            shesu=0f;
            hurt=99999;
            speed=30f;
            xiaohao=0;
            wuqi.GetComponent<MeshFilter>().sharedMesh=super;
            zidan.GetComponent<Renderer>().material=superr;
            GameObject s=Instantiate(superpeople,weapon.position+texiaopianyi,weapon.rotation);
            Destroy(s,1f);
        }
            // Writing to the prefab rather than to an instance means every projectile fired from
            // now on, including a picked-up zidan, inherits these values.
            attack aa=zidan.GetComponent<attack>();
            aa.hurt=hurt;
            aa.Speed=speed;
        }
    }
    float tim;
    float mouseSensitivity;
    // Update is called once per frame
    void Update()
    {
        MeshFilter mf=wuqi.GetComponent<MeshFilter>();
        if(gam==1){
        if(Input.GetButtonDown("chang")){
                    // Wraps after the fifth weapon, so choose 4 goes back to 0, matching the
                    // five-slot sh and zid arrays; tim is cleared so the new weapon can fire at
                    // once.
                    choose=(choose+1)%5;
                    mf.sharedMesh=sh[choose];
                    zidan.GetComponent<Renderer>().material=zid[choose];
                    tim=0;
                }
            huanwuqi();
            state.text="剩余子弹数："+num_zidan.ToString()+"\nHP："+hp.ToString()+"伤害："+hurt.ToString();
            wuqii.text="弹速："+speed.ToString()+"  冷却："+shesu.ToString()+"\n消耗量"+xiaohao.ToString()+"\n...按q切换武器...";
        }
        else if(gam==0){
            state.text="peace模式";
            wuqii.text="null";
        }
        else if(gam==2){
            state.text="hammer \nHP："+hp.ToString()+"伤害："+"80";
            wuqii.text="冷却：2\nno rewards";
        }

        CanvasGroup cg=shouji.GetComponent<CanvasGroup>();

        // last_hp starts at 0, so the first frame with hp 100 counts as a gain and spawns the heal
        // effect.
        if(last_hp>hp){
            GameObject cx=Instantiate(xueliang[0],weapon.position+texiaopianyi,weapon.rotation);
            Destroy(cx,1f);
        }
        else if(last_hp<hp){
            GameObject cx=Instantiate(xueliang[1],weapon.position+texiaopianyi,weapon.rotation);
            Destroy(cx,1f);
        }

        last_hp=hp;
        // Death freezes time; with timeScale 0 and hp 0, neither branch further down rewrites
        // youxi, so the game-over text stays.
        if(hp==0){
            state.text="你死了！";
            die.SetActive(true);
            Time.timeScale = 0f;
            youxi.text="游戏结束";
        }

        if(Input.GetButtonDown("map")){
            if(shijiao==0){
                shijie.SetActive(true);
                cam.gameObject.SetActive(false);
                shijiao=1;
            }
            else{
                shijie.SetActive(false);
                cam.gameObject.SetActive(true);
                shijiao=0;
            }
        }
        if(gam==0){
            mf.sharedMesh=null;
        }

        // peace and attack switch cameras and gam directly; jin enters hammer mode only from
        // ranged mode.
        if(Input.GetButtonDown("peace")){
            cam.gameObject.SetActive(false);
            dongw.gameObject.SetActive(true);
            gam=0;
            mf.sharedMesh=null;
            dongwu.SetActive(true);
            
            
        }
        if(Input.GetButtonDown("attack")){
            cam.gameObject.SetActive(true);
            dongw.gameObject.SetActive(false);
            gam=1;
            mf.sharedMesh=sh[choose];
            dongwu.SetActive(false);

        }
        if(gam==1&&Input.GetButtonDown("jin")){
            jinzhan.SetActive(true);
            mf.sharedMesh=null;
            gam=2;
        }
        if(Input.GetButtonDown("act")){
            if(lightOn==false){
                light.SetActive(true);
                lightOn=true;
            }
            else{
                lightOn=false;
                light.SetActive(false);
            }
        }

        // mouseSensitivity is read from the MouseLook component on cam only to show it in the HUD.
        if(cam!=null)
            mouseSensitivity=cam.GetComponent<MouseLook>().mouseSensitivity;
        if(Input.GetButtonDown("es")){
        // Flips timeScale between 1 and 0; after death, the hp check above sets it back to 0 on
        // the next frame.
        Time.timeScale = 1-Time.timeScale;
        }
        if(Time.timeScale==1f){
            youxi.text="游戏中"+"\n"+"视角灵敏："+mouseSensitivity.ToString();
        }
        else if(hp!=0){
            youxi.text="已暂停";
        }
        if(Input.GetButtonDown("res")){
            SceneManager.LoadScene(1);
        }
        if(Input.GetButtonDown("quit")){
            Application.Quit();
        }
        
        GameObject g=null;
        // The hammer has a 2-second cooldown, and only objects tagged guaiwu within 10 units of
        // the player lose 80 hp; a miss still starts the cooldown.
        if(Input.GetButtonDown("Fire1")&&tim<=0&&gam==2){
            tim=2;
            RaycastHit info;
            if(Physics.Raycast(cam.ScreenPointToRay(new Vector3(Screen.width/2,Screen.height/2,0)),out info)){
                float dis=Vector3.Distance(transform.position,info.transform.position);
                if(info.transform.tag=="guaiwu"&&dis<=10){
                print ("hit!");
                info.transform.GetComponent<shouji>().hp -= 80;
                GameObject x=Instantiate(hammer,weapon.position+texiaopianyi,weapon.rotation);
                Destroy(x,2f);
            }
            }
        }

        // Holding the button keeps firing; the cooldown restarts from shesu even when ammo is
        // short, and a cost of 0 (choose 3 or the super weapon) never drains ammo.
        if(Input.GetButtonDown("Fire1")||Input.GetButton("Fire1")){
            if(tim<=0&&gam==1){
                cg.alpha=0;
                tim=shesu;
                if(num_zidan>=xiaohao){
                    RaycastHit info;
                if(Physics.Raycast(cam.ScreenPointToRay(new Vector3(Screen.width/2,Screen.height/2,0)),out info)){
                    GameObject jj=Instantiate(zidan,weapon.position,weapon.rotation);
                    if(score.GetComponent<score>().level<5){
                        g=Instantiate(texiao[choose],weapon.position+texiaopianyi,weapon.rotation);
                    }
                    else{
                        g=Instantiate(supergongji,weapon.position+texiaopianyi,weapon.rotation);
                    }

                    Destroy(g,1f);

                    // Aims the new projectile at the hit point, or at the origin of an object
                    // tagged guaiwu; ammo is spent whether or not the ray hit anything.
                    jj.transform.LookAt(info.point);
                    if(info.transform.tag=="guaiwu")
                        jj.transform.LookAt(info.transform);   
                }
                
                num_zidan-=xiaohao;
                }
            }
        }
        // One countdown serves both weapons and runs every frame, so it goes negative between
        // shots.
        tim-=Time.deltaTime;
        if(Input.GetMouseButtonDown(1)){
            
            RaycastHit info;
            if(Physics.Raycast(cam.ScreenPointToRay(new Vector3(Screen.width/2,Screen.height/2,0)),out info)){
                if(info.transform.tag=="wuqi"){
                   
                    zidanku c=info.transform.GetComponent<zidanku>();
                    // Only the X distance is checked, within 20 units either way; each pickup
                    // swaps the projectile prefab, adds gett rounds and uses up one of the crate's
                    // num charges.
                    if( (-20)<=transform.position.x - c.transform.position.x  &&  transform.position.x - c.transform.position.x<=20&&  c.num>0 ){
                        zidan=c.zidan;
                        num_zidan+= c.gett;
                        c.num-=1;
                    }
                }
            }
        }
        
    }

    private void OnDrawGizmos() {
        Gizmos.color = Color.red;
        Gizmos.DrawRay(ray);
    }
}

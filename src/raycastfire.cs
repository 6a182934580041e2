/*
 * Turns this object's forward ray into gunfire. Start fills two pools of ten inactive impact
 * objects and builds a mask that skips layer 18. Each Update casts an unmasked ray to show the
 * name of an organ under the aim and to time out the static IsShooting flag. fire runs firebullet
 * projectilecount times, then restarts that timer. firebullet casts one masked ray and picks a
 * single outcome from the first matching name, tag or layer: damage on the hit's root, counters,
 * blood effects or pooled impact marks.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class raycastfire : MonoBehaviour
{
    public LayerMask mask;
    public GameObject impactnormal;
    public GameObject impactnormalparticle;
    public GameObject BloodPart, BloodPart2;
    [Header("Upgrade Values ")]
    public float mf_Range;
    public float force = 500f;
    public float damage = 50f;
    public float range = 100f;
    public int projectilecount = 1;
    public float inaccuracy = 0.1f;
    public float mf_DamgeVal = 50f;

    public static bool IsShooting;
    public Camera Cam;

    /// <summary>
    /// Decal pool filled in Start and handed out by Poolimpactobjs, which reuses only inactive
    /// entries.
    /// </summary>
    public List<GameObject> Allbulletshots;
    public List<GameObject> Allbulletimpactparticle;
    private UIcontrol _UIcontrolref;
    /// <summary>
    /// Mask of every layer except 18, built in Start and used only by the firing ray in firebullet.
    /// </summary>
    private LayerMask _Layermaskval;
    
    public int Damagevalue = 10;

    public Animator Playershakeanim;
    /// <summary>
    /// Holds the Time.time of the last fire call and is then advanced by frame time until it passes
    /// Maxtimeval.
    /// </summary>
    float timeval;
    float Maxtimeval;
    /// <summary>
    /// Result of the last firebullet ray; Updatehit holds the per-frame aiming ray instead.
    /// </summary>
    public RaycastHit hit;
    public RaycastHit Updatehit;
    public int mi_HeadShots;
    public int mi_LungShots;
    public int mi_BrainShots;
    public int mi_HeartShots;

    public static raycastfire _instance = null;
    /// <summary>
    /// Each Awake overwrites the static reference, so the last instance to wake is the one other
    /// code reaches.
    /// </summary>
    void Awake()
    {
       _instance = this;
    }
    void Start()
    {
        // Both pools have a fixed size of ten, so at most ten marks and ten particles can be
        // active at once.
        for (int i = 0; i < 10; i++)
        {
            GameObject Newimpact = Instantiate(impactnormal, Vector3.zero, Quaternion.identity);
            Newimpact.SetActive(false);
            Allbulletshots.Add(Newimpact);
        }
        for (int i = 0; i < 10; i++)
        {
            GameObject Newimpact = Instantiate(impactnormalparticle, Vector3.zero, Quaternion.identity);
            Newimpact.SetActive(false);
            Allbulletimpactparticle.Add(Newimpact);
        }
        if (playercontroller.Obj != null)
        {
            Damagevalue = playercontroller.Obj.Assignweapondamagevalue;
        }
        if (UIcontrol.Obj != null)
        {
            _UIcontrolref = UIcontrol.Obj;
        }
        // 1 << 18 sets only bit 18 and the complement keeps all other layers, so firing ignores
        // layer 18.
        _Layermaskval = (1 << 18);
        _Layermaskval = ~_Layermaskval;


    }

    void Update()
    {
        
        Vector3 rayOrigin = transform.position;
        Debug.DrawRay(rayOrigin, transform.forward * 500, Color.red);
        // The direction is scaled by 500, but the reach is the 1000 given as maxDistance, and no
        // layer mask applies here.
        if (Physics.Raycast(rayOrigin, transform.forward * 500, out Updatehit, 1000))
        {
            if (Updatehit.transform.name == "lungs")
            {
                Debug.Log("lungs.....");
                UIcontrol.Obj.ShowBodyText(Updatehit.transform.name);

            }
            else if (Updatehit.transform.name == "heart")
            {
                Debug.Log("heart.....");
                UIcontrol.Obj.ShowBodyText(Updatehit.transform.name);
            }
            else if (Updatehit.transform.name == "brain")
            {
                Debug.Log("brain.....");
                UIcontrol.Obj.ShowBodyText(Updatehit.transform.name);
            }
            else
            {
                // A hit on any other object clears the text; if the ray hits nothing, no call is
                // made and the last text stays.
                UIcontrol.Obj.ShowBodyText(string.Empty);
            }
        }

        if (IsShooting)
        {
            // For example, a fire call at Time.time 10 sets timeval to 10 and Maxtimeval to 11.5,
            // so IsShooting clears after about 1.5 seconds of frames. If fire ran when Time.time
            // was exactly 0, timeval stays 0 and the flag is never cleared here.
            if (timeval != 0f)
            {
                timeval += Time.deltaTime;
                if (timeval > Maxtimeval)
                {
                    IsShooting = false;
                    timeval = 0f;

                }
            }

        }
    }

    /// <summary>
    /// projectilecount rays are cast in one call, but each one uses the same position and
    /// direction.
    /// </summary>
    void fire()
    {
        for (int i = 0; i < projectilecount; i++)
        {
            firebullet();
        }
        IsShooting = true;

        timeval = Time.time;
        Maxtimeval = timeval + 1.5f;
    }

    void firebullet()
    {
        // Checks run in order, and only the first match acts: organ names, then the Head and Body
        // tags, then layer 10, then the Hitbox or Headshot tags, then Untagged.
        if (Physics.Raycast(transform.position, transform.forward, out hit, 1000, _Layermaskval))
        {
            
            Debug.Log("Hit transform :: " + hit.collider.tag);
            if (hit.transform.name == "lungs")
            {
                Debug.Log("lungs.....");
                // The UIcontrol organ counters rise only when the root's AnimController is marked
                // as a target, but any AnimController root still takes 100 damage.
                if(hit.transform.root.gameObject.GetComponent<AnimController>() && hit.transform.root.gameObject.GetComponent<AnimController>().isTarget)
                {
                    UIcontrol.NoLungShot++;
                }
                if(hit.transform.root.gameObject.GetComponent<AnimController>())
                {
                    hit.transform.root.gameObject.GetComponent<AnimController>().CheckHealth(100, false);
                }
            }
            else if (hit.transform.name == "heart")
            {
                Debug.Log("heart.....");
                if (hit.transform.root.gameObject.GetComponent<AnimController>() && hit.transform.root.gameObject.GetComponent<AnimController>().isTarget)
                {
                    UIcontrol.NoHeartShot++;
                }
                if (hit.transform.root.gameObject.GetComponent<AnimController>())
                {
                    hit.transform.root.gameObject.GetComponent<AnimController>().CheckHealth(100, false);
                }

            }
            else if (hit.transform.name == "brain")
            {
                Debug.Log("brain.....");
                if (hit.transform.root.gameObject.GetComponent<AnimController>() && hit.transform.root.gameObject.GetComponent<AnimController>().isTarget)
                {
                    UIcontrol.NoBrainShot++;
                }
                if (hit.transform.root.gameObject.GetComponent<AnimController>())
                {
                    hit.transform.root.gameObject.GetComponent<AnimController>().CheckHealth(100, false);
                }
            }
            else
            {
                // Head hits deal 100 to whichever of AnimController or DinoBehavior the root
                // carries, possibly both. They also send CheckHeadShot up the hierarchy, and no
                // error is raised if nothing handles it.
                if (hit.collider.tag == "Head")
                {
                    Debug.Log("Hit Head 1111 :: " + hit.collider.tag);
                    if (hit.transform.root.gameObject.GetComponent<AnimController>())
                    {
                        hit.transform.root.gameObject.GetComponent<AnimController>().CheckHealth(100, true);
                    }
                    if (hit.transform.root.gameObject.GetComponent<DinoBehavior>())
                    {
                        hit.transform.root.gameObject.GetComponent<DinoBehavior>().CheckHealth(100, true);
                    }
                    
                    hit.transform.SendMessageUpwards("CheckHeadShot", SendMessageOptions.DontRequireReceiver);
                    Instantiate(BloodPart, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));


                }
                else if (hit.collider.tag == "Body")
                {
                    Debug.Log("Hit Body 222 :: " + hit.collider.tag);
                    if (hit.transform.root.gameObject.GetComponent<AnimController>())
                    {
                        // Body hits deal 25. The DinoBehavior call passes true as its second
                        // argument, while the AnimController call passes false.
                        hit.transform.root.gameObject.GetComponent<AnimController>().CheckHealth(25, false);
                    }
                    if(hit.transform.root.gameObject.GetComponent<DinoBehavior>())
                    {
                        hit.transform.root.gameObject.GetComponent<DinoBehavior>().CheckHealth(25, true);
                    }
                    
                    Instantiate(BloodPart, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));


                }
                else if (hit.collider.gameObject.layer == 10)
                {
                    // Layer 10 hits only send CheckHealth up the hierarchy with no damage value
                    // and use the second blood effect.
                    hit.transform.SendMessageUpwards("CheckHealth", SendMessageOptions.DontRequireReceiver);
                    Instantiate(BloodPart2, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));

                }
                else if (hit.transform.tag == "Hitbox" || hit.transform.tag == "Headshot")
                {
                   
                    Instantiate(BloodPart2, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
                    
                    Debug.Log("----Dummy Check------" + hit.transform.name + " :: " + hit.transform.tag);

                    // Stores the target root's world position and this transform's local position
                    // and angles in Finalbullet statics, for code outside this class.
                    Finalbullet.Finalcharacterpos = hit.transform.root.position;
                    Finalbullet.Finalcampos = transform.localPosition;
                    Finalbullet.Finalcamrot = transform.localEulerAngles;
                    if (hit.transform.tag.Contains("Headshot"))
                    {
                        Debug.Log("Head shot...");
                        _UIcontrolref.Headshotobj.SetActive(true);
                        UIcontrol.Noofheadshots++;
                        // Renaming the hit object changes what later name comparisons see, while
                        // its tag stays Headshot.
                        hit.transform.name = "NeckHeadshot";
                    }
                }
                else if(hit.transform.tag == "Untagged")
                {
                    // An impact is placed only if its pool has an inactive entry, and this class
                    // only activates entries. Once all ten are active, marks are skipped until
                    // something else turns one off.
                    GameObject impactGO1 = Poolimpactobjs();
                    if (impactGO1 != null)
                    {
                        impactGO1.SetActive(true);
                        impactGO1.transform.position = hit.point;
                        impactGO1.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal); 
                    }
                    GameObject impactGO = Poolimpactparticles();
                    if (impactGO != null)
                    {
                        impactGO.SetActive(true);
                        impactGO.transform.position = hit.point;
                        impactGO.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// Linear scan that returns the first inactive decal, or null when every pooled object is
    /// active.
    /// </summary>
    GameObject Poolimpactobjs()
    {
        for(int i= 0;i < Allbulletshots.Count;i++)
        {
            if(!Allbulletshots[i].activeSelf)
            {
                return Allbulletshots[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Same first-inactive scan as Poolimpactobjs, over the particle pool.
    /// </summary>
    GameObject Poolimpactparticles()
    {
        for (int i = 0; i < Allbulletimpactparticle.Count; i++)
        {
            if (!Allbulletimpactparticle[i].activeSelf)
            {
                return Allbulletimpactparticle[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Forwards the target point to the static genericShooter instance, which creates the bullet.
    /// </summary>
    void BulletFired(Vector3 posToMove)
    {
        genericShooter.myScript.CreateBullet(posToMove);
    }

    /// <summary>
    /// Reports whether a hit is a tracked vital spot and counts it in this instance's fields,
    /// separate from the static UIcontrol counters. The first match wins, so a tag containing _Head
    /// hides any organ name. Contains is case-sensitive, so "Lungs" does not match a lowercase
    /// "lungs" name.
    /// </summary>
    bool ShowBulletFire(RaycastHit _hit)
    {
         if (_hit.transform.tag.Contains("_Head"))
        {
            mi_HeadShots++;
            return true;
        }
        else if (_hit.transform.name.Contains("_Brain"))
        {
            mi_BrainShots++;
            return true;
        }
        else if (_hit.transform.name.Contains("Heart"))
        {
            mi_HeartShots++;
            return true;
        }
        else if (_hit.transform.name.Contains("Lungs"))
        {
            mi_LungShots++;
            return true;
        }
        return false;
    }
}

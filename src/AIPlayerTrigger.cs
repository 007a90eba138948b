/*
 * Drives one AI ball's contacts and size. It counts the boxes stuck to the ball and turns that
 * count into a level, which scales the model and lifts the overhead label and marker. It reacts to
 * trigger contacts with water, other balls, obstacles and the Dead zone. A death from an obstacle
 * or the Dead zone sheds boxes, stops movement and starts LoadRelive. After its own drop,
 * LoadRelive waits two seconds and then calls AIPlayerControl.Relive. isCutDead and isDownDead
 * tell LoadRelive and FixedUpdate how the ball died, and Init clears them along with the attached
 * boxes.
 */
using Enums;
using System.Collections;
using UnityEngine;

public class AIPlayerTrigger : MonoBehaviour
{
    /// <summary>
    /// Holds the movement state that contacts read and write here, such as moveZ, _isTri, _triSpeed
    /// and _dir.
    /// </summary>
    public AIPlayerControl AIPlayerControl;
    [Header("控制大小的节点")]
    public Transform ControlObj;
    [Header("显示当前选择的球球")]
    public System.Collections.Generic.List<GameObject> players;
    [Header("粘附的Box")]
    public System.Collections.Generic.List<BoxItem> myBoxes;
    [Header("死亡掉落")]
    public bool isDownDead;
    [Header("是否被撞击死亡或落水")]
    public bool isCutDead;
    /// <summary>
    /// _x, _zMin and _zMax are scratch values for the WarMode respawn point in LoadRelive: a random
    /// x and the z range allowed for it.
    /// </summary>
    private float _x;
    private float _zMin;
    private float _zMax;
    private Transform road;
    private bool isFirstJump;
    /// <summary>
    /// Last ball touched, set on a Player contact. Later deaths read it to credit the kill or to
    /// pass it the boxes.
    /// </summary>
    public Transform Target;
    [Header("AI球的等级")]
    public int _AI_LV = 1;
    /// <summary>
    /// Recomputed from _Lv on every physics step.
    /// </summary>
    private float size = 1f;
    [Header("等级")]
    public int _Lv = 1;

    private void Start()
    {
    }

    public void Init()
    {
        this.isCutDead = false;
        this.isDownDead = false;
        this.isFirstJump = false;
        // The int overload of Random.Range excludes its upper bound. With curTank 3 this gives 2,
        // 3 or 4; with curTank 1 or less the lower bound is held at 1, so curTank 1 gives 1 or 2.
        this._AI_LV = Random.Range(((AppData.Instance.curTank <= 1) ? 1 : (AppData.Instance.curTank - 1)),
                                   AppData.Instance.curTank + 2);
        for (int i = 0; i < this.players.Count; i++)
        {
            if (i == this._AI_LV)
            {
                this.players[i].SetActive(true);
            }
            else
            {
                this.players[i].SetActive(false);
            }
        }
        base.GetComponent<SphereCollider>().enabled = true;
        // Each box is handed back to the pool through restore before the list is emptied and
        // replaced.
        for (int j = 0; j < this.myBoxes.Count; j++)
        {
            this.myBoxes[j].restore();
        }
        this.myBoxes.Clear();
        this.myBoxes = new System.Collections.Generic.List<BoxItem>();
        // Ball and model return to the base pose, which matches level 1 size.
        base.transform.localPosition = new Vector3(0f, 0f, 0f);
        this.ControlObj.localPosition = new Vector3(0f, 0f, 0f);
        this.ControlObj.localScale = new Vector3(1f, 1f, 1f);
    }

    public void Relive()
    {
        this.isCutDead = false;
        // Boxes hidden on an obstacle death stayed in myBoxes; here only their renderers are
        // switched back on.
        for (int i = 0; i < this.myBoxes.Count; i++)
        {
            this.myBoxes[i].GetComponent<MeshRenderer>().enabled = true;
        }
        this.isDownDead = false;
        this.isFirstJump = false;
        this.players[this._AI_LV].SetActive(true);
        base.GetComponent<SphereCollider>().enabled = true;
        base.transform.localPosition = new Vector3(0f, 0f, 0f);
        this.ControlObj.localPosition = new Vector3(0f, 0f, 0f);
        this.ControlObj.localScale = new Vector3(1f, 1f, 1f);
    }

    private void FixedUpdate()
    {
        // Nothing grows or sinks while the game is not running.
        if (!(MonoSingleton<GameInfo>.Instance.isPlaying))
        {
            return;
        }
        this.ControlObj.localScale = new Vector3(
            this.myBoxes.Count / 50 * 0.25f + 1f,
            this.myBoxes.Count / 50 * 0.25f + 1f,
            this.myBoxes.Count / 50 * 0.25f + 1f);
        this.ControlObj.localPosition = new Vector3(0f, 0.125f * (this.myBoxes.Count / 50), 0f);
        // A ball that left the Dead trigger keeps dropping 0.2 units every physics step.
        if (this.isDownDead)
        {
            base.transform.localPosition -= new Vector3(0f, 0.2f, 0f);
        }
        // Thresholds are inclusive upper bounds: 50 boxes is still level 1, 51 is level 2, and 601
        // or more is level 6.
        if (this.myBoxes.Count <= 50)
        {
            this._Lv = 1;
        }
        else if (this.myBoxes.Count <= 100)
        {
            this._Lv = 2;
        }
        else if (this.myBoxes.Count <= 250)
        {
            this._Lv = 3;
        }
        else if (this.myBoxes.Count <= 400)
        {
            this._Lv = 4;
        }
        else if (this.myBoxes.Count <= 600)
        {
            this._Lv = 5;
        }
        else
        {
            this._Lv = 6;
        }
        // Each level adds a quarter to the scale and lifts the model by half of that. For example,
        // 120 boxes gives level 3, scale 1.5 and a 0.25 lift.
        this.size = 1f + 0.25f * (this._Lv - 1);
        this.ControlObj.localScale = new Vector3(this.size, this.size, this.size);
        this.ControlObj.localPosition = new Vector3(0f, 0.125f * (this._Lv - 1), 0f);
        // The marker and name follow the ball in world space, raised 0.25 per level above level 1,
        // with the name a further 1.5 higher.
        this.AIPlayerControl.Top.transform.position = base.transform.position + new Vector3(0f, 0.25f * (this._Lv - 1), 0f);
        this.AIPlayerControl.AI_Name.transform.position =
            base.transform.position + new Vector3(0f, 0.25f * (this._Lv - 1) + 1.5f, 0f);
    }

    public IEnumerator LoadRelive()
    {
        if (!this.isCutDead)
        {
            // On a plain fall 40% of boxes, rounded down, return to the pool; with 7 boxes that is
            // 2. When the fall came from a hit, the other side has already taken them; an
            // obstacle has already shed them.
            int count = (int)(this.myBoxes.Count * 0.4f);
            int dropped = 0;
            // Each removal is followed by i--, so the loop keeps taking index 0 and drops boxes
            // from the front.
            for (int i = 0; i < this.myBoxes.Count; i++)
            {
                if (dropped >= count)
                {
                    break;
                }
                this.myBoxes[i].restore();
                this.myBoxes.Remove(this.myBoxes[i]);
                i--;
                dropped++;
                // In WarMode a new loose box is spawned on the floor for every attached box sent
                // back to the pool.
                if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.WarMode)
                {
                    // x in [-8, 8] and z within ±(8 − |x|) keep the point inside the diamond |x| +
                    // |z| ≤ 8. For example, x = -6 gives z in [-2, 2].
                    this._x = Random.Range(-8f, 8f);
                    this._zMin = 0f;
                    this._zMax = 0f;
                    if (this._x >= 0f)
                    {
                        this._zMin = -(8f - this._x);
                        this._zMax = 8f - this._x;
                    }
                    else
                    {
                        this._zMin = -(8f + this._x);
                        this._zMax = 8f + this._x;
                    }
                    // Range(0, 9) yields 0 to 8, one case per color.
                    switch (UnityEngine.Random.Range(0, 9))
                    {
                        case 0:
                            BoxPool._instance.CreateOne(new Vector3(this._x, -0.4f,
                               UnityEngine.Random.Range(this._zMin, this._zMax)),
                               ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.blue, false, false);
                            break;
                        case 1:
                            BoxPool._instance.CreateOne(new Vector3(this._x, -0.4f,
                                UnityEngine.Random.Range(this._zMin, this._zMax)),
                                ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.deep_blue, false, false);
                            break;
                        case 2:
                            BoxPool._instance.CreateOne(new Vector3(this._x, -0.4f,
                                UnityEngine.Random.Range(this._zMin, this._zMax)),
                                ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.green, false, false);
                            break;
                        case 3:
                            BoxPool._instance.CreateOne(new Vector3(this._x, -0.4f,
                                UnityEngine.Random.Range(this._zMin, this._zMax)),
                                ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.orange, false, false);
                            break;
                        case 4:
                            BoxPool._instance.CreateOne(new Vector3(this._x, -0.4f,
                                UnityEngine.Random.Range(this._zMin, this._zMax)),
                                ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.pink, false, false);
                            break;
                        case 5:
                            BoxPool._instance.CreateOne(new Vector3(this._x, -0.4f,
                                UnityEngine.Random.Range(this._zMin, this._zMax)),
                                ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.purple, false, false);
                            break;
                        case 6:
                            BoxPool._instance.CreateOne(new Vector3(this._x, -0.4f,
                                UnityEngine.Random.Range(this._zMin, this._zMax)),
                                ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.red, false, false);
                            break;
                        case 7:
                            BoxPool._instance.CreateOne(new Vector3(this._x, -0.4f,
                                UnityEngine.Random.Range(this._zMin, this._zMax)),
                                ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.white, false, false);
                            break;
                        case 8:
                            BoxPool._instance.CreateOne(new Vector3(this._x, -0.4f,
                                UnityEngine.Random.Range(this._zMin, this._zMax)),
                                ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.yellow, false, false);
                            break;
                    }

                }
            }
        }
        // The relive call comes two seconds after death, whichever path started this coroutine.
        yield return new WaitForSeconds(2f);
        this.AIPlayerControl.Relive();
        yield break;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Water contacts are handled before the moveZ check, so they still count after the ball
        // has stopped.
        if (other.tag.Equals("waterDown"))
        {
            AIPlayerControl.AI_Cili.gameObject.SetActive(false);
            // _isTri means Target knocked this ball, so Target gets the kill. Layer 10 credits
            // PlayerControl, and layer 12 credits the AIPlayerControl two parents above Target.
            if (AIPlayerControl._isTri)
            {
                if (Target.gameObject.layer == 10)
                {
                    PlayerControl._instance._killNum++;
                    // The tip is only started when it is not already showing; AnimListener hides
                    // it again once the TipAnima clip ends.
                    if (!RunLayer._instance.TipAnima.gameObject.activeInHierarchy)
                    {
                        RunLayer._instance.TipImage.sprite = RunLayer._instance.tipSprites[UnityEngine.Random.Range(0, RunLayer._instance.tipSprites.Count)];
                        RunLayer._instance.TipAnima.gameObject.SetActive(true);
                        MonoSingleton<SoundManager>.Instance.Play(SoundId.Success);
                        RunLayer._instance.TipAnima.Play("TipAnima");
                        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(RunLayer._instance.TipAnima, "TipAnima", delegate ()
                        {
                            RunLayer._instance.TipAnima.gameObject.SetActive(false);
                        }));
                    }
                }
                if (Target.gameObject.layer == 12)
                {
                    Target.parent.parent.GetComponent<AIPlayerControl>().AI_killNum++;
                }
            }
        }
        if (other.tag.Equals("water"))
        {
            AIPlayerControl.AI_Cili.gameObject.SetActive(false);
            MonoSingleton<SoundManager>.Instance.Play(SoundId.DownWater);
            EffectPool._instance.CreateOne(base.transform.position, 5);
        }

        // Contacts below are ignored once moveZ is false, which both death paths set.
        if (!this.AIPlayerControl.moveZ)
        {
            return;
        }

        if (other.tag.Equals("Player"))
        {
            // A pending attack is counted once and cleared when a ball is hit.
            if (this.AIPlayerControl.isAttack)
            {
                this.AIPlayerControl._attackTimes++;
                this.AIPlayerControl.isAttack = false;
            }
            this.Target = other.transform;
            this.AIPlayerControl._isTri = true;
            // Knockback speed is 14 times the other ball's scale divided by this ball's scale. An
            // AI opponent has an AIPlayerTrigger; otherwise the player's scale is used. For
            // example, 1.5 against 1.0 gives 21, and the _tri_aSpeed below becomes 0.7.
            this.AIPlayerControl._triSpeed = 14f *
                ((other.GetComponent<AIPlayerTrigger>() == null) ?
                PlayerControl._instance.ControlObj.localScale.x :
                other.GetComponent<AIPlayerTrigger>().ControlObj.localScale.x) /
                ControlObj.localScale.x;

            this.AIPlayerControl._tri_aSpeed = this.AIPlayerControl._triSpeed / 30f;
            // The push points away from the other ball, with the vertical part zeroed so the
            // knockback stays level.
            this.AIPlayerControl._dir = (base.transform.position - other.transform.position).normalized;
            this.AIPlayerControl._dir = new Vector3(this.AIPlayerControl._dir.x, 0f, this.AIPlayerControl._dir.z);
            this.AIPlayerControl.zoomAnima.Play("zoomAnima");
        }
        if (other.tag.Equals("effect"))
        {
            EffectPool._instance.CreateOne(other.transform.position, 3);
        }

        // The effect plays only when the ball carries boxes.
        if (other.tag.Equals("Zhuzi") && this.myBoxes.Count > 0)
        {
            EffectPool._instance.CreateOne(base.transform.position, 2);
        }
        if (other.tag.Equals("Obs"))
        {
            // Turning the collider off stops further trigger callbacks for the dead ball; Relive
            // and Init turn it back on.
            base.GetComponent<SphereCollider>().enabled = false;
            AIPlayerControl.AI_Cili.gameObject.SetActive(false);
            if (AIPlayerControl._isTri)
            {
                if (Target.gameObject.layer == 10)
                {
                    PlayerControl._instance._killNum++;
                }
            }
            // Twenty loose physics boxes burst out at the obstacle's position, each in one of nine
            // colors and with a random rotation.
            for (int j = 0; j < 20; j++)
            {
                BoxItem box = null;
                switch (UnityEngine.Random.Range(0, 9))
                {
                    case 0:
                        box = BoxPool._instance.CreateOne(other.transform.position,
                             ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.green, false, false);
                        break;
                    case 1:
                        box = BoxPool._instance.CreateOne(other.transform.position,
                            ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.red, false, false);
                        break;
                    case 2:
                        box = BoxPool._instance.CreateOne(other.transform.position,
                            ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.white, false, false);
                        break;
                    case 3:
                        box = BoxPool._instance.CreateOne(other.transform.position,
                            ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.yellow, false, false);
                        break;
                    case 4:
                        box = BoxPool._instance.CreateOne(other.transform.position,
                            ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.blue, false, false);
                        break;
                    case 5:
                        box = BoxPool._instance.CreateOne(other.transform.position,
                            ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.deep_blue, false, false);
                        break;
                    case 6:
                        box = BoxPool._instance.CreateOne(other.transform.position,
                            ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.pink, false, false);
                        break;
                    case 7:
                        box = BoxPool._instance.CreateOne(other.transform.position,
                            ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.purple, false, false);
                        break;
                    case 8:
                        box = BoxPool._instance.CreateOne(other.transform.position,
                            ObsType.Box, new Vector3(0.2f, 0.2f, 0.2f), ColorType.orange, false, false);
                        break;
                }
                box.transform.localRotation = Quaternion.Euler(
                    new Vector3(UnityEngine.Random.Range(0f, 180f),
                    UnityEngine.Random.Range(0f, 180f),
                    UnityEngine.Random.Range(0f, 180f)));
                box.GetComponent<Rigidbody>().useGravity = true;
                box.GetComponent<Rigidbody>().isKinematic = false;
            }
            // The BoxItem sits on the obstacle's parent. It is detached and restored, then a new
            // obstacle is created on the right if LeftList has any children, otherwise on the
            // left.
            other.transform.parent.SetParent(null);
            other.transform.parent.GetComponent<BoxItem>().restore();
            if (MonoSingleton<GameInfo>.Instance.LeftList.childCount >= 1)
            {
                StartCoroutine(MonoSingleton<GameInfo>.Instance.CreateChilunRight());
            }
            else
            {
                StartCoroutine(MonoSingleton<GameInfo>.Instance.CreateChilunLeft());
            }

            MonoSingleton<SoundManager>.Instance.Play(SoundId.Dead);
            this.AIPlayerControl.moveZ = false;

            EffectPool._instance.CreateOne(base.transform.position, 1);
            // The ball sheds its 40% below, so it is marked and LoadRelive does not drop another
            // 40%.
            this.isCutDead = true;
            // Shed boxes become solid falling rigidbodies, detached and set to 0.2 scale. For
            // example, 40% of 7 rounds down to 2, and i-- keeps taking the front of the list.
            int count = (int)(this.myBoxes.Count * 0.4f);
            int k = 0;
            for (int i = 0; i < this.myBoxes.Count; i++)
            {
                if (k >= count)
                {
                    break;
                }
                this.myBoxes[i].gameObject.GetComponent<BoxCollider>().enabled = true;
                this.myBoxes[i].gameObject.GetComponent<BoxCollider>().isTrigger = false;
                this.myBoxes[i].gameObject.GetComponent<Rigidbody>().useGravity = true;
                this.myBoxes[i].gameObject.GetComponent<Rigidbody>().isKinematic = false;
                this.myBoxes[i].Init2();
                this.myBoxes[i].transform.SetParent(null);
                this.myBoxes[i].transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
                this.myBoxes.Remove(this.myBoxes[i]);
                i--;
                k++;
            }
            // The remaining boxes stay attached but are hidden until Relive shows them.
            for (int i = 0; i < this.myBoxes.Count; i++)
            {
                this.myBoxes[i].GetComponent<MeshRenderer>().enabled = false;
            }
            this.players[this._AI_LV].SetActive(false);
            // isCutDead is set before this point because StartCoroutine runs LoadRelive up to its
            // first yield immediately, and the flag is read there.
            StartCoroutine(this.LoadRelive());
            return;
        }
        
    }

    private void OnTriggerExit(Collider other)
    {
        // Leaving the Dead trigger ends this ball's run.
        if (other.tag.Equals("Dead"))
        {
            AIPlayerControl.AI_Cili.gameObject.SetActive(false);
            // When a ball knocked it out, 40% of the boxes pass to Target through Info2. Otherwise
            // isCutDead stays as it was and LoadRelive does the drop itself.
            if (this.AIPlayerControl._isTri)
            {
                this.isCutDead = true;
                int count = (int)(this.myBoxes.Count * 0.4f);
                int i = 0;
                // j stays at 0, so the front of the list is always taken as it shrinks.
                for (int j = 0; j < this.myBoxes.Count; )
                {
                    if (i >= count)
                    {
                        break;
                    }
                    this.myBoxes[j].transform.SetParent(null);
                    this.myBoxes[j].Info2(Target);
                    this.myBoxes.Remove(this.myBoxes[j]);
                    i++;
                }
            }
            // isDownDead makes FixedUpdate sink the ball while LoadRelive waits.
            this.isDownDead = true;
            this.AIPlayerControl.moveZ = false;
            StartCoroutine(this.LoadRelive());
            return;
        }
    }

}

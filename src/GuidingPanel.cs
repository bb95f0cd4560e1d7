/*
 * Runs a numbered tutorial over the game board. OnEnable locks every board cell and the bottom-row
 * and timer buttons, then shows guide page 0. Each confirmBtnOnClick(n) then clears the previous
 * highlight, highlights the object registered for step n, replaces page n with page n+1 and
 * re-enables only the controls the next page expects. Start fills the step-keyed lookup tables and
 * picks language- and device-specific guide art through SetImage. A highlighted target is lifted
 * by giving it its own sorting Canvas and GraphicRaycaster, which HideTutorialObject later
 * destroys.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// class GuidingPanel
/// 教程组件
/// </summary>
public class GuidingPanel : MonoBehaviour
{

    /*
     * 提示需要的组件
     * */

    public Texture tutorialBlockTex;//教程提示框
    /// <summary>
    /// A single highlight image reused for every step; it is moved onto the current target, scaled,
    /// and hidden by HideAllTutorialObject.
    /// </summary>
    public Image hightLightAera;//教程高亮显示组件
   
    /// <summary>
    /// Steps whose target is highlighted without a Canvas override, so it is not lifted into its
    /// own sorting order and gets no raycaster.
    /// </summary>
    private List<int> dontAddCanvas = new List<int>(){0,3};//SetActive(false)的gameObject
    private List<int> bigHightLightSize = new List<int>(){};//SetActive(false)时显示的高亮
    /// <summary>
    /// Keyed by step number. Steps 2, 8 and 11 have no entry, so they highlight nothing. Steps 9
    /// and 10 share the Delete target, and steps 5 and 7 share Num2.
    /// </summary>
    public Dictionary<int, GameObject> tutorialGameObject = new Dictionary<int , GameObject>();//教程需要提示的gameObject
    /// <summary>
    /// Scale factors per step; a step with no entry gets Vector3.one.
    /// </summary>
    public Dictionary<int, Vector2> hightLightSize = new Dictionary<int, Vector2>();//教程高亮显示组件的大小

    public GameObject Background;
    public GameObject[] Guiding;
    public RawImage[] GuidingImage; //提示框
    public Texture[] IphoneGuidingImage;   //iphone提示框
    public Texture[] IphoneXguidingImage;  //iphonex提示框
    public Image[] GuidingTotal;    //GuidingImage和GuidingTextBig//英文总图片
    public Sprite EnglishTotal;



    /// <summary>
    /// Unity calls Start after the first OnEnable, so the tables below are still empty while the
    /// first OnEnable runs; only confirmBtnOnClick reads them. GameObject.Find only returns active
    /// objects, so the game panel hierarchy must exist and be active here. Every path must resolve,
    /// because the entries are later used without null checks.
    /// </summary>
    private void Start()
    {
        SetImage();
        // Dictionary.Add throws on a duplicate key; Start runs once per component, so each step is
        // registered once.
        tutorialGameObject.Add(0, GameObject.Find("Canvas/GamePanel/Palace4Parent(Clone)/Palace4/CellParent/Image (2)"));
        tutorialGameObject.Add(1, GameObject.Find("Canvas/GamePanel/Palace4Parent(Clone)/Palace4/Buttom/Num3"));
        tutorialGameObject.Add(3, GameObject.Find("Canvas/GamePanel/Palace4Parent(Clone)/Palace4/CellParent/Image (9)"));
        tutorialGameObject.Add(4, GameObject.Find("Canvas/GamePanel/Palace4Parent(Clone)/Palace4/Buttom/Sign"));
        tutorialGameObject.Add(5, GameObject.Find("Canvas/GamePanel/Palace4Parent(Clone)/Palace4/Buttom/Num2"));
        tutorialGameObject.Add(6, GameObject.Find("Canvas/GamePanel/Palace4Parent(Clone)/Palace4/Buttom/Signs"));
        tutorialGameObject.Add(7, GameObject.Find("Canvas/GamePanel/Palace4Parent(Clone)/Palace4/Buttom/Num2"));
        tutorialGameObject.Add(9, GameObject.Find("Canvas/GamePanel/Palace4Parent(Clone)/Palace4/Buttom/Delete"));
        tutorialGameObject.Add(10, GameObject.Find("Canvas/GamePanel/Palace4Parent(Clone)/Palace4/Buttom/Delete" ));
        tutorialGameObject.Add(12, GameObject.Find("Canvas/GamePanel/PalaceUperParent(Clone)/PalaceUper/TimeGround/Prompt" ));

        // Step 4's entry (1.5, 0.6) stretches the highlight wide and flat, while steps 0 and 3
        // have no entry and keep scale one.
        hightLightSize.Add(1,new Vector2(0.8f,0.8f));
        hightLightSize.Add(4, new Vector2(1.5f, 0.6f));
        hightLightSize.Add(5,new Vector2(0.8f,0.8f));
        hightLightSize.Add(6,new Vector2(1.5f,0.6f));
        hightLightSize.Add(7,new Vector2(0.8f,0.8f));
        hightLightSize.Add(9,new Vector2(1.1f,0.6f));
        hightLightSize.Add(10,new Vector2(1.1f,0.6f));
        hightLightSize.Add(12,new Vector2(1.2f,0.8f));

    }

    /// <summary>
    /// Runs on every activation and blocks all input except what the first guide page needs.
    /// CellTotal must already be filled.
    /// </summary>
    void OnEnable()
    {

        Background.SetActive(true);
        GroundBlock gb;
        // Every cell's Button is disabled, so only cells that a later step re-enables can be
        // pressed.
        GroundBlock[,] cells = GameManager.manager.CellTotal;
        int rows = cells.GetLength(0);
        int cols = cells.GetLength(1);
        for (int i = 0; i < rows; i++)
        {
            for (int j = 0; j < cols; j++)
            {
                gb = cells[i, j];
                gb.transform.GetComponent<Button>().enabled = false;
            }
        }


        foreach (var item in Guiding)
        {
            item.SetActive(false);    //第一步不隐藏后面的引导页 ，提前给写好的框按钮隐藏掉
        }

        // Bottom-row children 0 to 2 carry their Button directly and children 3 to 6 carry it on
        // their first child, so the row needs at least seven children.
        for (int i = 0; i < 7; i++)
        {
            if (i < 3)
            {
                UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(i).GetComponent<Button>().enabled = false;
            }
            else
            {
                UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(i).GetChild(0).GetComponent<Button>().enabled = false;
            }
        }

        // TimeGround children 3 and 4 are both locked; step 11 later re-enables only child 3.
        UIManager.manager.GamePanel.transform.GetChild(1).GetChild(0).Find("TimeGround").GetChild(3).GetComponent<Button>().enabled = false;
        UIManager.manager.GamePanel.transform.GetChild(1).GetChild(0).Find("TimeGround").GetChild(4).GetComponent<Button>().enabled = false;//提示和暂停隐藏

        Guiding[0].SetActive(true);
    }

    void Update()
    {

    }

    /// <summary>
    /// 按下Button确认按钮，执行下一步
    /// </summary>
    /// <param name="OperationSteps">当前操作步骤</param>
    public void confirmBtnOnClick(int OperationSteps)
    {
        Debug.Log("教程数字" + OperationSteps);
        // Step 10 keeps the previous highlight because its target is the same Delete object as
        // step 9. Destroy takes effect only at the end of the frame, so clearing here would remove
        // the Canvas that ShowTutorialObject then finds and reuses.
        if (OperationSteps != 10)
        {
            HideAllTutorialObject();
        }

        // The Vector2 from hightLightSize converts implicitly with z = 0, so step 9 gives (1.1,
        // 0.6, 0).
        Vector3 size = Vector3.one;
        if (hightLightSize.ContainsKey(OperationSteps))
        {
            size = hightLightSize[OperationSteps];
        }

        // Steps 0 and 3 highlight a board cell without giving it its own Canvas.
        bool addCanvas = true;
        if (dontAddCanvas.Contains(OperationSteps))
        {
            addCanvas = false;
        }
       
        if (tutorialGameObject.ContainsKey(OperationSteps))
        {
            ShowTutorialObject(tutorialGameObject[OperationSteps],addCanvas,size);
        }
        // These four pages close through the GuidingNo1 hide animation and must carry that
        // component; other pages are switched off at once.
        if (OperationSteps == 0 || OperationSteps == 3 || OperationSteps == 9 || OperationSteps == 12)
        {
            Guiding[OperationSteps].GetComponent<GuidingNo1>().PlayHideAni();   
        }
        else
        {
            Guiding[OperationSteps].SetActive(false);
        }
        // Guiding needs at least OperationSteps + 2 entries, so step 12 needs 14 pages.
        Guiding[OperationSteps + 1].SetActive(true);
        // The background is on only after steps 2, 8 and 11, the steps with no registered target;
        // after any other step it is turned off.
        if (OperationSteps == 2 || OperationSteps == 8 || OperationSteps == 11)
        {
            Background.SetActive(true);
        }
        else
        {
            Background.SetActive(false);
        }


        // Each branch below opens the control the next page asks for and usually locks the one
        // opened by an earlier step. Steps 3, 8, 10 and 12 change no buttons.
        if (OperationSteps == 1)
        {
            UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(5).GetChild(0).GetComponent<Button>().enabled = true;
            GroundBlock gb;
            GroundBlock[,] cells = GameManager.manager.CellTotal;
            int rows = cells.GetLength(0);
            int cols = cells.GetLength(1);
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    gb = cells[i, j];
                    // Cells are matched by their CellX/CellY values, not by array position, so the
                    // result does not depend on how CellTotal is ordered.
                    if (gb.CellX == 2 && gb.CellY == 0)
                    {
                        gb.transform.GetComponent<Button>().enabled = false;
                    }
                }
            }
        }
        else if (OperationSteps == 4)
        {
            UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(1).GetComponent<Button>().enabled = true;
            GroundBlock gb;   
            GroundBlock[,] cells = GameManager.manager.CellTotal;
            int rows = cells.GetLength(0);
            int cols = cells.GetLength(1);
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    gb = cells[i, j];
                    // Cell (1,2), opened at step 2, is locked again once step 4 moves on to the
                    // bottom row.
                    if (gb.CellX == 1 && gb.CellY == 2)
                    {
                        gb.transform.GetComponent<Button>().enabled = false;
                    }
                }
            }
        }
        else if (OperationSteps == 5)
        {
            // Step 5 moves input from bottom child 1 to child 4's inner button and closes child
            // 5's inner button, which was opened at step 1.
            UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(1).GetComponent<Button>().enabled = false;
            UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(4).GetChild(0).GetComponent<Button>().enabled = true;
            UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(5).GetChild(0).GetComponent<Button>().enabled = false;
        }
        else if (OperationSteps == 6)
        {
            // Steps 6 and 7 alternate between bottom child 2 and child 4's inner button.
            UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(2).GetComponent<Button>().enabled = true;
            UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(4).GetChild(0).GetComponent<Button>().enabled = false;
        }
        else if (OperationSteps == 7)
        {
            UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(2).GetComponent<Button>().enabled = false;
            UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(4).GetChild(0).GetComponent<Button>().enabled = true;
        }
        else if (OperationSteps == 9)
        {
            // Step 9 opens bottom child 0 and closes child 4 again; no later step disables child
            // 0.
            UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(0).GetComponent<Button>().enabled = true;
            UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(4).GetChild(0).GetComponent<Button>().enabled = false;
        }
        else if (OperationSteps == 11)
        {
            // Reopens TimeGround child 3, which OnEnable locked; child 4 stays locked.
            UIManager.manager.GamePanel.transform.GetChild(1).GetChild(0).Find("TimeGround").GetChild(3).GetComponent<Button>().enabled = true;
        }
        else if (OperationSteps == 0)
        {
            // Step 0 unlocks only cell (2,0); every other cell stays disabled from OnEnable.
            GroundBlock gb;
            GroundBlock[,] cells = GameManager.manager.CellTotal;
            int rows = cells.GetLength(0);
            int cols = cells.GetLength(1);
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    gb = cells[i, j];
                    if (gb.CellX == 2 && gb.CellY == 0)
                    {
                        gb.transform.GetComponent<Button>().enabled = true;
                    }
                }
            }
        }
        else if (OperationSteps == 2)
        {
            // Step 2 moves the one usable cell from (2,0) to (1,2).
            GroundBlock gb;
            GroundBlock[,] cells = GameManager.manager.CellTotal;
            int rows = cells.GetLength(0);
            int cols = cells.GetLength(1);
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    gb = cells[i, j];
                    if (gb.CellX == 2 && gb.CellY == 0)
                    {
                        gb.transform.GetComponent<Button>().enabled = false;
                    }
                    else if (gb.CellX == 1 && gb.CellY == 2)
                    {
                        gb.transform.GetComponent<Button>().enabled = true;
                    }
                }
            }
        }
    }

   
    /// <summary>
    /// 设置中文字样中需要改变的图片
    /// </summary>
    public void SetImage()
    {
        // Only "en" swaps in the shared sprite; any other language code keeps the sprites set in
        // the inspector.
        if (Language.language.Lan=="en")
        {
            for (int i = 0; i < GuidingTotal.Length; i++)
            {
                GuidingTotal[i].sprite = EnglishTotal;
            }
        }

        // GuidingImage is indexed in step with the device arrays, so IphoneGuidingImage and
        // IphoneXguidingImage need at least as many entries.
        if (GameData.model==Model.iphone)
        {
           
            
            Debug.Log("iphone");
            for (int i = 0; i < GuidingImage.Length; i++)
            {
                GuidingImage[i].texture = IphoneGuidingImage[i];
                // Each device model gets a fixed size, after which both edge offsets are set to
                // zero relative to the anchors.
                GuidingImage[i].transform.GetComponent<RectTransform>().sizeDelta = new Vector2(887.6f, 923.88f);
                GuidingImage[i].transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                GuidingImage[i].transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            }
        }
        else if (GameData.model==Model.iphoneX)
        {
            
            Debug.Log("iphoneX");
            for (int i = 0; i < GuidingImage.Length; i++)
            {
                GuidingImage[i].texture = IphoneXguidingImage[i];
                GuidingImage[i].transform.GetComponent<RectTransform>().sizeDelta = new Vector2(921.6f, 1064.4f);
                GuidingImage[i].transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                GuidingImage[i].transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            }
        }
        else
         for (int i = 0; i < GuidingImage.Length; i++)
        {
            // Any other model puts the one default texture on every guide image and leaves the
            // layout unchanged.
            GuidingImage[i].texture = tutorialBlockTex;
        }
       
        
    }
    /// <summary>
    /// 突显显示提示对象
    /// </summary>
    public void ShowTutorialObject(GameObject go,bool addCanvas,Vector3 size)
    {
       
        Debug.LogError("ShowTutorialObject"+addCanvas);


        // The highlight is shown even when addCanvas is false; only lifting the target depends on
        // that flag.
        hightLightAera.gameObject.SetActive(true);
        hightLightAera.transform.position = go.transform.position;
        hightLightAera.transform.localScale = size;
        if (addCanvas)
        {

            Canvas tutorialItemCanvas = go.GetComponent<Canvas>();
            if (tutorialItemCanvas == null)
            {
                tutorialItemCanvas = go.AddComponent<Canvas>();//添加Canvas组件
            }
            if (go.GetComponent<Canvas>() == null)
            {
                Debug.LogError("Error");
                tutorialItemCanvas = go.AddComponent<Canvas>();//添加Canvas组件
            }
            // overrideSorting makes this nested Canvas use its own order of 10 instead of its
            // parent's, so the target renders above UI at lower sorting orders.
            tutorialItemCanvas.overrideSorting = true;//重写排序 
            tutorialItemCanvas.sortingOrder = 10;// 设置canvas 中所有子对象显示的层级为 type = 10


            GraphicRaycaster tutorialGraphicRaycaster = go.GetComponent<GraphicRaycaster>();
            // An existing raycaster is reused, so showing the same object twice adds no duplicate.
            if (tutorialGraphicRaycaster == null)
            {
                tutorialGraphicRaycaster = go.AddComponent<GraphicRaycaster>();//添加GraphicRaycaster组件（保证当前canvas 中所有子对象遮罩后可以接收点击事件）
            }
        }
    }
    /// <summary>
    /// 隐藏指定教程对象教程显示
    /// </summary>
    /// <param name="go"></param>
    public void HideTutorialObject(GameObject go)
    {
        Debug.LogError(go.name);
        //当前物体移除GraphicRaycaster组件
        GraphicRaycaster graphicRaycaster = go.GetComponent<GraphicRaycaster>();
        // The raycaster is removed first because GraphicRaycaster requires a Canvas on the same
        // object. Both removals take effect at the end of the frame.
        if (graphicRaycaster != null)
        {
            Destroy(graphicRaycaster);
        }
        //当前物体移除canvas插件
        Canvas canvas = go.GetComponent<Canvas>();
        // Any Canvas on the object is removed, whether ShowTutorialObject added it or not.
        if (canvas != null)
        {
            Destroy(canvas);
        }
    }
    /// <summary>
    /// 隐藏所有教程对象教程显示
    /// </summary>
    public void HideAllTutorialObject()
    {
        // Clears every registered target, not only the current one, so callers need not know which
        // step came before.
        hightLightAera.gameObject.SetActive(false);
        foreach (var item in tutorialGameObject.Values)
        {
            this.HideTutorialObject(item);
        }
    }
}

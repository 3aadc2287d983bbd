/*
 * Chooses a quality profile once at start and applies per-platform UI settings. Awake registers
 * the component, and Start then runs DetermineGameQuality before MakeDeviceChanges. Both steps
 * depend on the shader, material, transform and panel references set in the inspector. The quality
 * step either moves scene materials from the outlined shader to the base shader and lowers
 * settings, frame rate and effects, or moves base-shader materials to the outlined shader.
 */
using UnityEngine;

public class QualityManager : MonoBehaviour 
{
    private static QualityManager _instance;
    
    #region Public Instance Variables
    
    public Shader outlinedShader;
    public Shader baseShader;
    public Material opaqueGlass;
    
    public Transform sign;
    public Transform bossWindow;
    public Transform playButton;
    public Transform awardButton;
    public Material playAwardSolidMaterial;
    
    public UIPanel[] depthPassUIPanels;
    
    #endregion
    
    #region Public Properties
    
    public static QualityManager Instance
    {
        get
        {
            if(_instance == null)
            {
                Debug.Log("[WARNING]: Had to AddComponent<QualityManager>() because it did not already exist!");
                _instance = GameObject.Find("GameManager").AddComponent<QualityManager>();
            }
            return _instance;
        }
    } 
    
    #endregion
    
    #region Initialization
    
    private void Awake()
    {
        _instance = this;
    }
    
    private void Start()
    {
        DetermineGameQuality();
        
        MakeDeviceChanges();
    }
    
    #endregion
    
    #region Shader Changes
    
    public void ChangeToBaseShader(Transform target)
    {
        if(target != null)
        {
            // The shader is set on the shared material, so every object using that material
            // changes, not only target.
            target.renderer.sharedMaterial.shader = baseShader;
        }
    }
    
    #endregion
    
    #region Game Quality
    
    public static bool IsLowerEndDevice()
    {
        // Returns false, so DetermineGameQuality always takes the else branch and applies the
        // outlined shader.
        return false;
    }
    
    private void DetermineGameQuality()
    {
        if(IsLowerEndDevice())
        {
            print("Reducing Quality for iPhone 4/3GS or iPad 1");
            QualitySettings.SetQualityLevel(1);
            Application.targetFrameRate = 30;
            // Gives SlowMotionManager the same 1/30 s step as the 30 fps target set just above.
            SlowMotionManager.Instance.TimeStep(1.0f/30.0f);
            // The shader swap runs before the sign and buttons get their replacement materials, so
            // those objects end up with the materials assigned below.
            ChangeMaterials(outlinedShader, baseShader);
            sign.renderer.sharedMaterial = opaqueGlass;
            NGUITools.SetActive(bossWindow.gameObject, false);
            playButton.animation.Stop();
            awardButton.animation.Stop();
            playButton.renderer.sharedMaterial = playAwardSolidMaterial;
            awardButton.renderer.sharedMaterial = playAwardSolidMaterial;
        }
        else
        {
            ChangeMaterials(baseShader, outlinedShader);
        }
    }
    
    #endregion
    
    #region Device Changes
    
    void MakeDeviceChanges()
    {
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On iPhone every listed panel uses a depth pass, and on Android each one is turned
            // off. Other platforms keep the inspector values.
            for(int i=0; i<depthPassUIPanels.Length; i++)
            {
                depthPassUIPanels[i].depthPass = true;
            }
        }
        else if(Application.platform == RuntimePlatform.Android)
        {
            for(int i=0; i<depthPassUIPanels.Length; i++)
            {
                depthPassUIPanels[i].depthPass = false;
            }
        }
    }
    
    #endregion
    
    #region Utils
    
    private void ChangeMaterials(Shader fromShader, Shader toShader)
    {
        Debug.Log ("Changing Shader");
        
        Renderer[] rendererList = FindSceneObjectsOfType(typeof(Renderer)) as Renderer[];
        Material[] materials = null;
        
        for(int l=0; l<rendererList.Length; l++)
        {
            materials = rendererList[l].sharedMaterials;
            if(materials != null)
            {
                for(int i=0; i<materials.Length; i++)
                {
                    // Only exact shader matches change. A material shared by several renderers
                    // already carries toShader when it is met again, so it is skipped.
                    if(materials[i].shader == fromShader)
                    {
                        materials[i].shader = toShader;
                    }
                }
            }
        }
    }
    
    #endregion
    
}

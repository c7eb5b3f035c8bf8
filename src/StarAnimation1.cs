using UnityEngine;
using DragonBones;

/// <summary>
/// Same behaviour as StarAnimation as a separate component: loops one clip from the start.
/// </summary>
public class StarAnimation1 : MonoBehaviour
{

    //Reducción de Memoria donde se almacenan cada tipo de estado del personaje
    private const string normalanimationn = "normal";

    /// <summary>
    /// Serialized but hidden and not read here.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    //Llamada a el asset completo
    private UnityDragonBonesData data;

    //Ubicamos las fabricas
    [HideInInspector]
    public string factory;

    //Ubicamos el ID de la Animacion del personaje
    public string OnMouse = "squat";

    //Ubicamos la Raíz
    public UnityArmatureComponent animacionn;

    //GameObject que contiene huesos y slot de animacion
    private Armature armature;

    // Start is called before the first frame update
    void Start()
    {
        // A play count of -1 loops the OnMouse clip without end.
        animacionn.animation.Play(OnMouse, -1); //Reproducción constante 
    }

    // Update is called once per frame
    void Update()
    {
    }
}

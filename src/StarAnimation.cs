using UnityEngine;

//Guarda y Referencia los archivos de DragonBones Pro
using DragonBones;

/// <summary>
/// Plays one armature animation on loop from the start.
/// </summary>
public class StarAnimation : MonoBehaviour
{
    //Reducción de Memoria donde se almacenan cada tipo de estado del personaje
    private const string normalanimationn = "normal";

    /// <summary>
    /// Kept in the inspector data but hidden and not read here.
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
        // Despite its name, OnMouse is the looping clip; a play count of -1 loops it without end.
        animacionn.animation.Play(OnMouse, -1); //Reproducción constante 
    }

    // Update is called once per frame
    void Update()
    {
    }

}

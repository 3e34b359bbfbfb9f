using UnityEngine;

public class AutoDisableParentPaticle : MonoBehaviour
{

    private ParticleSystem _particleSystem;

    // Use this for initialization
    public void Start()
    {
        _particleSystem = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    public void Update()
    {
        // Once the particles stop, the parent is hidden. This object must therefore have a parent.
        if (_particleSystem.isPlaying)
            return;
        transform.parent.gameObject.SetActive(false);
    }
}

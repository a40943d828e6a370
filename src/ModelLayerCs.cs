/*
 * Looks up the loadWindow/modelLayer sprite on first enable and keeps the reference. It also
 * stores the layer and depth given through InitData.
 */
using UnityEngine;

public class ModelLayerCs : UIBaiscCs
{
    public static string NAME = "ModelLayerCs";

    private UISprite _modelLayer;
    private int layer;

    private int depth;

    void OnEnable()
    {
        if (_modelLayer == null)
        {
            _modelLayer = GameObject.Find("loadWindow/modelLayer").GetComponent<UISprite>();
        }
    }

    public void InitData(int layer, int depth)
    {
        this.layer = layer;
        this.depth = depth;
    }

    void Start()
    {

    }
}

/*
 * Adds a speed that only subclasses can set, plus a Move that passes a motion vector to the model
 * when one exists.
 */
using UnityEngine;

// 继承于CGameObject，能在世界移动的对象
public class CMoveObject : CGameObject
{
    // Constructors/Destructor
    public CMoveObject(int id, EObjectType type, string modelCode)
        : base(id, type, modelCode)
    {
        
    }


    // Properties
    public float Speed { get; protected set; }//速度


    // Functions

    public void Move(Vector3 motion)
    {
        if (false == HasModel())
        {
            return;
        }

        m_Model.Move(motion);
    }
}

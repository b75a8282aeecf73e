/*
 * Each physics step until DataConfirm is called, the object sends itself in a DataArrived message
 * to the object named _DataHolder_, so the holder keeps receiving it until it confirms.
 */
using System;
using UnityEngine;

[Serializable]
public class DataTypeScript : MonoBehaviour
{
    public string DataType;

    private bool DataArriveConfirm;

    public DataTypeScript()
    {
        this.DataType = "<NoData>";
    }

    public void DataConfirm()
    {
        DataArriveConfirm = true;
        Debug.Log("Data confirmed");
    }

    public virtual void FixedUpdate()
    {
        if (this.DataArriveConfirm == false)
        {
            Debug.Log("FixedUpdate :: " + gameObject.name);
            GameObject the_data_holder = GameObject.Find("_DataHolder_");
            if (the_data_holder != null)
            {
                // DontRequireReceiver keeps the send silent when nothing handles DataArrived.
                the_data_holder.SendMessage("DataArrived", gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}

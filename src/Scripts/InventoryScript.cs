/*
 * Keeps the inventory as an array of material records with a wrapping selection index into it.
 * Each frame it writes every material's name and count into that material's UI text, and marks the
 * selected row. Counts change only by name through ChangeCountItemOfType, which adds to the first
 * match. Start runs Update once, so the selection and the array indices are already set before the
 * first frame.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// A plain serializable record for one material; its ThisMaterialsIDInArray is rewritten by
/// InventoryScript every frame.
/// </summary>
[System.Serializable]
public class InventoryMaterial{
    public int MaterialCount;
    public float MaterialWeight;
    public float MaterialSellValue;
    public string MaterialName;
    public string MaterialDescription;
    public string MaterialType;
    public bool IsDroppable;
    public int MaterialTextureID;
    public GameObject ThisMaterialsUIObject;
    public int ThisMaterialsIDInArray;

    public void SetInventoryMaterialsValuesAndDetails(int count, float weight, float sellvalue, string name, string description, string type, int textureid, bool droppable){
        MaterialCount=count;
        MaterialWeight=weight;
        MaterialSellValue=sellvalue;
        MaterialName=name;
        MaterialDescription=description;
        MaterialType=type;
        MaterialTextureID=textureid;
        IsDroppable=droppable;
    }

    /// <summary>
    /// A negative change removes items, and the count has no bound here.
    /// </summary>
    public void Add(int change){
        MaterialCount+=change;
    }
}

public class InventoryScript : MonoBehaviour
{
    public InventoryMaterial[] AllInventoryMaterials;
    public int CurrentInventoryItemSelection;
    public InventoryMaterial CurrentlySelectedInventoryMaterial;
    void Start()
    {
        Update();
    }
    void Update()
    {
        // keep the selection within the inventory, wrapping round
        CurrentInventoryItemSelection = ((CurrentInventoryItemSelection % AllInventoryMaterials.Length) + AllInventoryMaterials.Length) % AllInventoryMaterials.Length;
        CurrentlySelectedInventoryMaterial = AllInventoryMaterials[CurrentInventoryItemSelection];
        for (int i = 0; i < AllInventoryMaterials.Length; i ++){
            // Each record learns its own index every frame, so reordering the array keeps this
            // index in step with the positions.
            AllInventoryMaterials[i].ThisMaterialsIDInArray = i;
            if (AllInventoryMaterials[i].ThisMaterialsUIObject != null) {
                string SelectionMark = "  ";
                if (i == CurrentInventoryItemSelection) {
                    SelectionMark = "> ";
                }
                // A row reads as "> " plus the name, " x" and the count when it is selected, and
                // two spaces in place of "> " otherwise.
                AllInventoryMaterials[i].ThisMaterialsUIObject.GetComponent<TMP_Text>().text = SelectionMark+AllInventoryMaterials[i].MaterialName+" x"+AllInventoryMaterials[i].MaterialCount.ToString();
            }
        }
    }
    public void ChangeCountItemOfType(int change, string name){
        for (int i = 0; i < AllInventoryMaterials.Length; i ++){
            // string.Equals on two strings is ordinal and case-sensitive, and only the first
            // material with a matching name is changed.
            if (string.Equals(AllInventoryMaterials[i].MaterialName,name)) {
                AllInventoryMaterials[i].Add(change);
                return;
            }
        }
        print("The inventory has no item named "+name);
    }
}

/*
 * Runs a character customisation screen where typeValue picks one of five parts (body, hair,
 * shirt, pants, shoes), each recoloured live from a FlexibleColorPicker and, for gender, hair and
 * shirt, switched between mesh variants. Awake loads saved choices from JSON and pushes the
 * colours into the materials, and Start shows the saved hair and shirt variants. FixedUpdate then
 * keeps copying the picker colour into the selected part and refreshing the labels, while
 * changeType steps through the parts and GetGander steps the variant of the current part. The
 * colour fields are the state that SaveJsonData writes out while the right mouse button rotates
 * the model.
 */
using BNG;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using DG.Tweening;
using UnityEngine.Serialization;
using Object = System.Object;

/// <summary>
/// JsonUtility writes the public fields of this serializable class; it carries colours, gender and
/// variant indices between sessions.
/// </summary>
[System.Serializable]
public class CustomData
{
    public Color bodyColor;
    public Color hairColor;
    public Color shirtColor;
    public Color pantsColor;
    public Color shoesColor;
    public int gender;
    public int typeValue;
    public int hairValue;
    public int shirtsValue;
}

public class PlayerData : MonoBehaviour
{
    /// <summary>
    /// Multiplies horizontal mouse movement and frame time into degrees of turn in Update.
    /// </summary>
    public float rotationSpeed = 5f;
    public Material body;
    public Material hair;
    public Material shirt;
    public Material pants;
    public Material shoes;
    /// <summary>
    /// Found once in Awake; FixedUpdate and changeType read and write its colour for the selected
    /// part.
    /// </summary>
    FlexibleColorPicker flexibleColorPicker;
    /// <summary>
    /// Selected part: 0 body and gender, 1 hair, 2 shirt, 3 pants, 4 shoes; changeType keeps it in
    /// 0..4.
    /// </summary>
    public int typeValue;
    public Transform cam;
    public Transform player;
    /// <summary>
    /// 0 shows womenMesh and any other value shows maleMesh; GetGander only ever sets 0 or 1.
    /// </summary>
    public int gender;
    public GameObject maleMesh;
    public GameObject womenMesh;
    public GameObject changeMeshBtn;
    public Color bodyColor;
    public Color hairColor;
    public Color shirtColor;
    public Color pantsColor;
    public Color shoesColor;
    /// <summary>
    /// Set from GetGander's argument; true steps variants forward, false backward.
    /// </summary>
    public bool isRightButton;
    public GameObject[] maleHairs;
    public GameObject[] maleShirts;
    public GameObject[] womenHairs;
    public GameObject[] womenShirts;
    /// <summary>
    /// hairValue cycles 0..2 and shirtsValue 0..1 in GetGander; the same index is used for the male
    /// and the female arrays, so each array needs that many entries.
    /// </summary>
    public int hairValue;
    public int shirtsValue;
    public TextMeshProUGUI partName;
    public TextMeshProUGUI typeName;
    public TextMeshProUGUI colorName;
    void Awake()
    {

        // A FlexibleColorPicker must exist in the scene.
        flexibleColorPicker = FindAnyObjectByType<FlexibleColorPicker>();

        // Loading comes first so the material assignments below use the saved colours; without a
        // save file the inspector values stay in the colour fields.
        LoadJsonData();
        
        body.color = bodyColor;
        hair.color = hairColor;
        shirt.color = shirtColor;
        pants.color = pantsColor;
        shoes.color = shoesColor;
        // The picker starts with the body colour as loaded, which FixedUpdate then keeps.
        flexibleColorPicker.color = body.color;
    }

    void Start()
    {
        // Each pass hides entry i and shows the selected one, so after the loop only the selected
        // hair remains active. The index is not range-checked, so a saved hairValue beyond the
        // array throws here.
        for (int i = 0; i < maleHairs.Length; i++)
        {
            maleHairs[i].SetActive(false);
            maleHairs[hairValue].SetActive(true);
        }
        for (int i = 0; i < maleShirts.Length; i++)
        {
            maleShirts[i].SetActive(false);
            maleShirts[shirtsValue].SetActive(true);
        }
        
        // Both genders' arrays get the same selection; which set is seen depends on which whole
        // mesh is active.
        for (int i = 0; i < womenHairs.Length; i++)
        {
            womenHairs[i].SetActive(false);
            womenHairs[hairValue].SetActive(true);
        }
        for (int i = 0; i < womenShirts.Length; i++)
        {
            womenShirts[i].SetActive(false);
            womenShirts[shirtsValue].SetActive(true);
        }
        
    }
    public void FixedUpdate()
    {



        // Every physics step copies the picker colour into the material and colour field of the
        // selected part, which is how picker edits show live and reach the next save. The labels
        // and the variant button are refreshed for that part at the same time.
        switch (typeValue)
        {
            case 0:
                // Picker to material to field: the field is what SaveJsonData stores, the material
                // is what the model shows.
                body.color = flexibleColorPicker.color;
                bodyColor = body.color;
                changeMeshBtn.SetActive(true);

                partName.text = "Gender";
                colorName.text = "Skin Color";

                // A gender loaded from JSON is applied to the meshes on the first physics step
                // where typeValue is 0.
                if (gender == 0)
                {
                    maleMesh.SetActive(false);
                    womenMesh.SetActive(true);
                    typeName.text = "Female";
                }
                else
                {
                    womenMesh.SetActive(false);
                    maleMesh.SetActive(true);
                    typeName.text = "Male";
                }
                break;
            case 1:
                hair.color = flexibleColorPicker.color;
                hairColor = hair.color;
                changeMeshBtn.SetActive(true);

                partName.text = "Hair";
                colorName.text = "Hair Color";

                // Labels run 1 to 3 for hairValue 0 to 2; any other value leaves the previous
                // text.
                switch (hairValue)
                {
                    case 0:
                        typeName.text = "1";
                        break;
                    case 1:
                        typeName.text = "2";
                        break;
                    case 2:
                        typeName.text = "3";
                        break;
                }
                
                break;
            case 2:
                
                shirt.color = flexibleColorPicker.color;
                shirtColor = shirt.color;
                changeMeshBtn.SetActive(true);

                colorName.text = "Shirt Color";
                partName.text = "Shirt";
                
                // Shirts have two variants, labelled 1 and 2.
                switch (shirtsValue)
                {
                    case 0:
                        typeName.text = "1";
                        break;
                    case 1:
                        typeName.text = "2";
                        break;
                }
                
                break;
            case 3:
                pants.color = flexibleColorPicker.color;
                pantsColor = pants.color;
                // Pants and shoes have no mesh variants, so the variant button is hidden for them.
                changeMeshBtn.SetActive(false);

                colorName.text = "Pants Color";
                partName.text = "Pants";
                
                break;
            case 4:
                shoes.color = flexibleColorPicker.color;
                changeMeshBtn.SetActive(false);
                shoesColor = shoes.color;

                colorName.text = "Shoe Color";
                partName.text = "Shoe";
                
                break;
        }
        
        
        
    }
    
    private void Update()
    {

        if (Input.GetMouseButton(1)) // Eğer sağ fare düğmesine basılıyorsa
        {
            float mouseX = Input.GetAxis("Mouse X");

            // Rotation is about world up, scaled by frame time: mouseX 2 with rotationSpeed 5 at a
            // 0.02 s frame turns the player 0.2 degrees.
            player.Rotate(Vector3.up, mouseX * rotationSpeed * Time.deltaTime);
            // Saving happens every frame the button is held, writing the colour fields that
            // FixedUpdate keeps current.
            SaveJsonData();
        }
    }

    /// <summary>
    /// Steps typeValue with wrap-around (up from 4 gives 0, down from 0 gives 4), then loads the
    /// new part's colour into the picker and tweens the camera to a fixed world position over 0.3
    /// s.
    /// </summary>
    public void changeType(bool up)
    {
        if (up)
        {
            if (typeValue < 4)
                typeValue = typeValue + 1;
            else typeValue = 0;
        }
        else
        {
            if (typeValue > 0)
                typeValue = typeValue - 1;
            else typeValue = 4;
        }

        // The picker must be set before the next FixedUpdate, which would otherwise copy the
        // previous part's colour onto the newly selected one.
        switch (typeValue)
        {
            case 0:
                flexibleColorPicker.color = body.color;
                // Each part has a fixed world camera position; y falls from hair at 1.08 through
                // shirt and pants to shoes at -0.71.
                cam.DOMove(new Vector3(50.81f, 0.22f, -16.01f), 0.3f);
                break;
            case 1:
                flexibleColorPicker.color = hair.color;
                cam.DOMove(new Vector3(50.71f, 1.08f, -16.36f), 0.3f);
                break;
            case 2:
                flexibleColorPicker.color = shirt.color;
                cam.DOMove(new Vector3(50.71f, 0.68f, -16.36f), 0.3f);
                break;
            case 3:
                flexibleColorPicker.color = pants.color;
                cam.DOMove(new Vector3(50.71f, 0.02f, -16.36f), 0.3f);
                break;
            case 4:
                flexibleColorPicker.color = shoes.color;
                cam.DOMove(new Vector3(50.71f, -0.71f, -16.36f), 0.3f);
                break;
        }
    }
    
    /// <summary>
    /// Cycles the variant of the part chosen by typeValue; for parts 3 and 4 it only records the
    /// direction.
    /// </summary>
    public void GetGander(bool isRight)
    {
        isRightButton = isRight;
        
        switch (typeValue)
        {
            case 0:
                // Gender toggles between 0 and 1 whichever direction is pressed; any value other
                // than 1 becomes 1.
                if (gender == 1)
                    gender = 0;
                else gender = 1;
        
                // The meshes switch at once here rather than waiting for the next physics step.
                if (gender == 0)
                {
                    maleMesh.SetActive(false);
                    womenMesh.SetActive(true);
                }
                else
                {
                    womenMesh.SetActive(false);
                    maleMesh.SetActive(true);
                }

                break;
            case 1:
                // Hair wraps within 0..2: right from 2 gives 0, left from 0 gives 2. Only the
                // array for the current gender is refreshed; the other gender's array keeps
                // whichever child it last showed.
                if (isRightButton)
                {
                    if (gender == 1)
                    {
                        if (hairValue < 2)
                        {
                            hairValue = hairValue + 1;
                            for (int i = 0; i < maleHairs.Length; i++)
                            {
                                maleHairs[i].SetActive(false);
                                maleHairs[hairValue].SetActive(true);
                            }
                        }
                        else
                        {
                            hairValue = 0;
                            for (int i = 0; i < maleHairs.Length; i++)
                            {
                                maleHairs[i].SetActive(false);
                                maleHairs[hairValue].SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        if (hairValue < 2)
                        {
                            hairValue = hairValue + 1;

                            for (int i = 0; i < womenHairs.Length; i++)
                            {
                                womenHairs[i].SetActive(false);
                                womenHairs[hairValue].SetActive(true);
                            }
                        }
                        else
                        {
                            hairValue = 0;

                            for (int i = 0; i < womenHairs.Length; i++)
                            {
                                womenHairs[i].SetActive(false);
                                womenHairs[hairValue].SetActive(true);
                            }
                        }
                    }
                }
                else
                {
                    if (gender == 1)
                    {
                        if (hairValue > 0)
                        {
                            hairValue = hairValue - 1;
                            for (int i = 0; i < maleHairs.Length; i++)
                            {
                                maleHairs[i].SetActive(false);
                                maleHairs[hairValue].SetActive(true);
                            }
                        }
                        else
                        {
                            hairValue = 2;
                            for (int i = 0; i < maleHairs.Length; i++)
                            {
                                maleHairs[i].SetActive(false);
                                maleHairs[hairValue].SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        if (hairValue > 0)
                        {
                            hairValue = hairValue - 1;
                            for (int i = 0; i < womenHairs.Length; i++)
                            {
                                womenHairs[i].SetActive(false);
                                womenHairs[hairValue].SetActive(true);
                            }
                        }
                        else
                        {
                            hairValue = 2;
                            for (int i = 0; i < womenHairs.Length; i++)
                            {
                                womenHairs[i].SetActive(false);
                                womenHairs[hairValue].SetActive(true);
                            }
                        }
                    }
                }
                break;
            
            
            
                case 2:
                    // Shirts wrap within 0..1 the same way, so either direction from one variant
                    // reaches the other.
                    if (isRightButton)
                    {
                        if (gender == 1)
                        {
                            if (shirtsValue < 1)
                            {
                                shirtsValue = shirtsValue + 1;
                                for (int i = 0; i < maleShirts.Length; i++)
                                {
                                    maleShirts[i].SetActive(false);
                                    maleShirts[shirtsValue].SetActive(true);
                                }
                            }
                            else
                            {
                                shirtsValue = 0;
                                for (int i = 0; i < maleShirts.Length; i++)
                                {
                                    maleShirts[i].SetActive(false);
                                    maleShirts[shirtsValue].SetActive(true);
                                }
                            }
                        }
                        else
                        {
                            if (shirtsValue < 1)
                            {
                                shirtsValue = shirtsValue + 1;
                                for (int i = 0; i < womenShirts.Length; i++)
                                {
                                    womenShirts[i].SetActive(false);
                                    womenShirts[shirtsValue].SetActive(true);
                                }
                            }
                            else
                            {
                                shirtsValue = 0;
                                for (int i = 0; i < womenShirts.Length; i++)
                                {
                                    womenShirts[i].SetActive(false);
                                    womenShirts[shirtsValue].SetActive(true);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (gender == 1)
                        {
                            if (shirtsValue > 0)
                            {
                                shirtsValue = shirtsValue - 1;
                                for (int i = 0; i < maleShirts.Length; i++)
                                {
                                    maleShirts[i].SetActive(false);
                                    maleShirts[shirtsValue].SetActive(true);
                                }
                            }
                            else
                            {
                                shirtsValue = 1;
                                for (int i = 0; i < maleShirts.Length; i++)
                                {
                                    maleShirts[i].SetActive(false);
                                    maleShirts[shirtsValue].SetActive(true);
                                }
                            }
                        }
                        else
                        {
                            if (shirtsValue > 0)
                            {
                                shirtsValue = shirtsValue - 1;
                                for (int i = 0; i < womenShirts.Length; i++)
                                {
                                    womenShirts[i].SetActive(false);
                                    womenShirts[shirtsValue].SetActive(true);
                                }
                            }
                            else
                            {
                                shirtsValue = 1;
                                for (int i = 0; i < womenShirts.Length; i++)
                                {
                                    womenShirts[i].SetActive(false);
                                    womenShirts[shirtsValue].SetActive(true);
                                }
                            }
                        }
                    }
                    
                    
                    break;
        }

    } 


    
    /// <summary>
    /// Replaces the whole jsonF file under Application.persistentDataPath, which stays writable on
    /// every platform. typeValue is not stored.
    /// </summary>
    public void SaveJsonData()
    {
        CustomData data = new CustomData();
        data.bodyColor = bodyColor;
        data.hairColor = hairColor;
        data.shirtColor = shirtColor;
        data.pantsColor = pantsColor;
        data.shoesColor = shoesColor;
        data.gender = gender;
        data.hairValue = hairValue;
        data.shirtsValue = shirtsValue;

        // The true argument pretty-prints the JSON.
        string json = JsonUtility.ToJson(data, true);
        System.IO.File.WriteAllText(Application.persistentDataPath + "/jsonF", json);

    }

    /// <summary>
    /// Reads the same persistentDataPath file that SaveJsonData writes and overwrites the eight
    /// saved fields in place.
    /// </summary>
    public void LoadJsonData()
    {
        string path = Application.persistentDataPath + "/jsonF";

        // Loaded indices and gender are copied without range checks; Start and GetGander index
        // arrays with them directly.
        if (System.IO.File.Exists(path))
        {
            string json = System.IO.File.ReadAllText(path);
            // JsonUtility builds a fresh CustomData, so a field missing from the file comes back
            // as its type's default rather than the current value.
            var loadedData = JsonUtility.FromJson<CustomData>(json);
            
            
            bodyColor = loadedData.bodyColor;
            hairColor = loadedData.hairColor;
            shirtColor = loadedData.shirtColor;
            pantsColor = loadedData.pantsColor;
            shoesColor = loadedData.shoesColor;
            gender = loadedData.gender;
            hairValue = loadedData.hairValue;
            shirtsValue = loadedData.shirtsValue;
            
        }
        
       
    }
}

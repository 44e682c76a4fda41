/*
 * Shows which face patterns the player has collected, but only once the transmigration count
 * reaches 6. For each pattern index it turns on either the collected or the uncollected object,
 * using UserData.faceData.isAdded. Below that count, both objects are hidden for every pattern.
 */
using UnityEngine;

public class FaceCollectionManager : MonoBehaviour
{
    [SerializeField]
    private GameObject[] buttonActiveObjects;
    [SerializeField]
    private GameObject[] buttonInactiveObjects;

    

    // Use this for initialization
    void Awake()
    {

    }

    void Start()
    {
        // Runs once, so the display reflects the data at scene start.
        Init();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void Init()
    {
        // Below 6 transmigrations, the whole collection stays hidden.
        if (UserData.TransmigrationCount < 6)
        {
            //ActiveとInactiveオブジェクト両方非表示
            for (int i = 0; i < FaceData.FACE_PATTERN_NUM; i++)
            {
                // Both arrays must have at least FaceData.FACE_PATTERN_NUM entries, indexed the
                // same way as isAdded.
                buttonActiveObjects[i].SetActive(false);
                buttonInactiveObjects[i].SetActive(false);
            }
            return;
        }

        for (int i = 0; i < FaceData.FACE_PATTERN_NUM; i++)
        {
            //獲得済み
            if (UserData.faceData.isAdded[i])
            {
                // For each pattern index, exactly one of the two objects is active.
                buttonActiveObjects[i].SetActive(true);
                buttonInactiveObjects[i].SetActive(false);
            }
            //未獲得
            else
            {
                buttonActiveObjects[i].SetActive(false);
                buttonInactiveObjects[i].SetActive(true);
            }
        }
    }
}

/*
 * Builds a chain of randomly chosen level pieces along x. Start places the first piece at x = its
 * radius + 6. StartGame then starts a coroutine that appends a new piece every 2 seconds, touching
 * the previous one, and stops once the character is no longer alive. m_generatedObjects keeps
 * spawn order, and its last entry is the anchor for each new placement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelGenerator : SingletonBehaviour<LevelGenerator>
{
    public bool m_disable = false;

    public LevelObject[] m_levelObjectPrefabs;

    private List<LevelObject> m_generatedObjects = new List<LevelObject>();

    private void Start()
    {
        if (m_disable)
            return;
        
        var first = RandomLevelObject();
        var fObj = Instantiate(first.gameObject, Vector3.zero, Quaternion.identity);

        var pos = fObj.transform.position;
        pos.x += fObj.GetComponent<LevelObject>().m_radius + 6;
        fObj.transform.position = pos;
        
        m_generatedObjects.Add(fObj.GetComponent<LevelObject>());
    }

    public void StartGame()
    {
        if (m_disable)
            return;
        
        StartCoroutine(GenerateObjects());
    }
    
    private IEnumerator GenerateObjects()
    {
        while (true)
        {
            if (!Character.Instance.IsAlive)
                yield break;
            
            var obj = Instantiate(RandomLevelObject().gameObject, Vector3.zero, Quaternion.identity);

            // Pieces sit edge to edge: new x = previous x + new radius + previous radius. For
            // example, previous at 10 with radius 4 and new radius 3 gives 17. This relies on
            // Start having added the first piece, so the list is non-empty.
            var pos = m_generatedObjects[m_generatedObjects.Count - 1].transform.position;
            pos.x += obj.GetComponent<LevelObject>().m_radius + m_generatedObjects[m_generatedObjects.Count - 1].m_radius;
            obj.transform.position = pos;
            
            m_generatedObjects.Add(obj.GetComponent<LevelObject>());
            
            yield return new WaitForSeconds(2);
        }
    }

    private LevelObject RandomLevelObject()
    {
        // Random.Range with int bounds excludes the upper bound, so any index from 0 to Length-1
        // can be picked.
        return m_levelObjectPrefabs[Random.Range(0, m_levelObjectPrefabs.Length)];
    }
}

/*
 * Builds a chain of hinge-joined copies of a link between two anchor objects, and rebuilds it
 * whenever count changes while in the editor. Update spots the change, CreateChain sets the
 * spacing, ClearLinks destroys the links made before, and CreateLinks places new links evenly
 * along the line from anker1 to anker2. Each link is hinged to the one before it, and anker2's
 * hinge is joined to the last link.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class BuildChain : MonoBehaviour
{
    public GameObject anker1;
    public GameObject anker2;
    public GameObject linkTemplate;
    public int count;

    /// <summary>
    /// Holds only the links created since Start, so links from earlier sessions are not cleared by
    /// ClearLinks.
    /// </summary>
    private List<GameObject> links;
    private GameObject lastLink;
    private float distance;
    private int lastCount;
    private float xOffset = 0.13f;
    private float yOffset = 0.13f;
    // Start is called before the first frame update
    void Start()
    {
        links = new List<GameObject>();
        lastCount = count;
    }

    // Update is called once per frame
    void Update()
    {
        if (Application.isEditor)
        {
            if (lastCount != count)
            {
                CreateChain();
                lastCount = count;
            }
        }
        
    }

    void CreateChain()
    {
        // Dividing by count + 1 leaves equal gaps at both ends. Anchors 10 apart with count 4 give
        // a spacing of 2, so the links sit at 2, 4, 6 and 8.
        distance = (anker1.transform.position - anker2.transform.position).magnitude / (count+1);
        ClearLinks();
        CreateLinks();
    }

    void CreateLinks()
    {
        for (int i=0; i < count; i++)
        {
            if (i == 0)
            {
                // The first link hinges to anker1, and each later link hinges to the link made
                // just before it.
                lastLink = anker1;
            }
            GameObject link = Instantiate(linkTemplate, transform);
            Vector3 dir = (anker2.transform.position - anker1.transform.position).normalized * distance * (i+1);

            link.transform.position = anker1.transform.position + dir;
            link.GetComponent<HingeJoint2D>().connectedBody = lastLink.GetComponent<Rigidbody2D>();
            // Copies of an inactive template start inactive, so each copy is switched on here.
            link.SetActive(true);

            links.Add(link);
            lastLink = link;
        }
        // With count 0 no links exist, and anker2's hinge is left as it was.
        if (count > 0)
        {
            anker2.GetComponent<HingeJoint2D>().connectedBody = lastLink.GetComponent<Rigidbody2D>();
        }
    }

    void ClearLinks()
    {
        foreach(GameObject link in links)
        {
            if (Application.isEditor)
            {
                // Destroy cannot be used in edit mode, so the editor path destroys at once.
                DestroyImmediate(link);
            }
            else
            {
                Destroy(link);
            }
        }
        links.Clear();
    }
}

/*
 * Start adds two handlers to the multicast Del and passes it to HandleDelegate, which invokes it
 * once with 10. Both handlers run in the order they were added, logging 10 and then 100.
 */
using UnityEngine;

public class DelegateTest : MonoBehaviour
{
    private delegate void TestDelegate(int num);
    private TestDelegate Del;

    void Start()
    {
        Del += new TestDelegate(DoSomeDelegateThing);
        Del += new TestDelegate(DoSomeDelegateThing2);

        HandleDelegate(Del);
    }

    private void DoSomeDelegateThing(int whatever)
    {
        Debug.Log("DELEGATE INT " + whatever);
    }

    private void DoSomeDelegateThing2(int whatever2)
    {
        Debug.Log("DELGATE INT TWO " + whatever2 * whatever2);
    }

    private void HandleDelegate(TestDelegate testDel)
    {
        testDel(10);
    }

    void Update()
    {

    }
}

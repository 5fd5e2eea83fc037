/*
 * Holds a private NetworkService reference, and Start and Update do nothing.
 */
using Modules.App.Services.Network;
using UnityEngine;

public class TestNetworkService : MonoBehaviour
{
    private NetworkService _networkService;

    private void Start()
    {
    }

    private void Update()
    {
    }
}

/*
 * Declares the network connectivity demo as an empty subclass of NPDisabledFeatureDemo.
 */
using UnityEngine;

using VoxelBusters.Utility;
using VoxelBusters.NativePlugins;

namespace VoxelBusters.NativePlugins.Demo
{
	public class NetworkConnectivityDemo : NPDisabledFeatureDemo 
	{
	}
}

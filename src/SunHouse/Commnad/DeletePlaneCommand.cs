/*
 * A MonoBehaviour whose constructor, Start and Update are all empty, so it does nothing.
 */
using SunHouse.Bean;
using SunHouse.Event;
using UnityEngine;
using SunHouse.View;

namespace SunHouse.Commnad
{
	public class DeletePlaneCommand : MonoBehaviour
	{
		public DeletePlaneCommand()
		{
		}

		void Start()
		{
		}

		void Update()
		{

		}
	}
}

/*
 * Answers INewParkingApi calls with fixed in-memory data and no network access: one parking place
 * and one plate come back, while create, update and delete finish at once without storing
 * anything.
 */
using System;
using System.Threading.Tasks;
using ELDANOR.Common;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Models.Parking;
using ELDANOR.Data.Models.Parking.Commands;

namespace ELDANOR.Data.Api.API.Interfaces
{
	public class FakeNewParkingApi : INewParkingApi
	{
		/// <summary>
		/// Marked async with no await, so it runs synchronously and hands back an already completed
		/// task holding the single place.
		/// </summary>
		public async Task<ParkingPlace[]> GetParkingPlaces()
		{
			return new[]
			{
				new ParkingPlace
				{
					ID = 1,
					Description = "Apcoa Parking place",
					MaxLicensePlates = 2,
					System = Parking.Apcoa
				}
			};
		}

		/// <summary>
		/// Both arguments are ignored, so every query gets the same plate tied to place 1, with
		/// timestamps read from the local clock on each call, five and one minute back.
		/// </summary>
		public async Task<ParkingPlate[]> GetParkingPlates(int placeId, Parking system)
		{
			return new[]
			{
				new ParkingPlate
				{
					ID = 2,
					LicensePlate = "AB 12 345",
					PlaceID = 1,
					WhenCreated = DateTime.Now.AddMinutes(-5),
					WhenUpdated = DateTime.Now.AddMinutes(-1)
				}
			};
		}

		public Task CreateLicensePlate(CreateLicensePlateCommand command)
		{
			return Task.CompletedTask;
		}

		public Task UpdateLicensePlate(UpdateLicensePlateCommand command)
		{
			return Task.CompletedTask;
		}

		public Task DeleteLicensePlate(DeleteLicensePlateCommand command)
		{
			return Task.CompletedTask;
		}
	}
}

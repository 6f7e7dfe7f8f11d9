/*
 * Four room display choices: number, name, or both in either order.
 */
namespace ELDANOR.Common.TimeTable {
 public enum RoomDisplayNameTypes {
  RoomNumber,
  RoomName,
  RoomNumber_RoomName,
  RoomName_RoomNumber
 }
}

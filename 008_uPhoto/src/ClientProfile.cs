/*
 * Plain data holder for client details: machine id and name, culture, version, email and a
 * distance value. Each property reads and writes its backing field with no checks, so every value
 * starts null and accepts any string.
 */
using System;

internal sealed class ClientProfile
{
  private string machineId;
  private string distance;
  private string culture;
  private string version;
  private string machineName;
  private string email;

  public string MachineId
  {
    get => this.machineId;
    set => this.machineId = value;
  }

  public string Distance
  {
    get => this.distance;
    set => this.distance = value;
  }

  public string Culture
  {
    get => this.culture;
    set => this.culture = value;
  }

  public string Version
  {
    get => this.version;
    set => this.version = value;
  }

  public string MachineName
  {
    get => this.machineName;
    set => this.machineName = value;
  }

  public string Email
  {
    get => this.email;
    set => this.email = value;
  }
}

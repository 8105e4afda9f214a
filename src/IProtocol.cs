/// <summary>
/// Protocol contract with three members: Initialize takes an IScene and returns a bool,
/// OnRecvMessage takes a PROTOCOL_TYPE and a PacketRead, and Destroy takes nothing.
/// </summary>
public interface IProtocol
{
    bool Initialize(IScene obj);
    void Destroy();
    void OnRecvMessage(PROTOCOL_TYPE type, PacketRead reader);
}

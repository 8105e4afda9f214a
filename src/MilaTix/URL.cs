/*
 * Exposes the withdrawal JSON address as a read-only static property, run through string.Format
 * without arguments.
 */
namespace MilaTix
{
//****************************************************
// 인터페이스 목록

public partial class URL
{
	static public string withdrawalJsonURL { get { return string.Format(_withdrawalJsonURL); } }
}
}

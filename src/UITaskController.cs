using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Story tasks: AddTask shows a new task for a few seconds and keeps it; the HUD's tasks button
/// opens the list of the tasks received, in the order they came.
/// </summary>
public class UITaskController : MonoBehaviourEx
{
    [SerializeField]
    private CanvasGroup _newTask;
    [SerializeField]
    private Text _newTaskText;
    [SerializeField]
    private GameObject _taskList;
    [SerializeField]
    private Text _taskListText;
    [SerializeField]
    private float _newTaskShowTime = 3f;

    private List<string> _tasks = new List<string>();

    /// <summary>
    /// A task already received is not added or shown again.
    /// </summary>
    public void AddTask(string taskId)
    {
        if (_tasks.Contains(taskId))
        {
            return;
        }
        _tasks.Add(taskId);
        _newTaskText.text = UIController.Instance.LocalizationManager.LanguageManager.GetTextValue(taskId);
        _newTask.DOFade(1f, 0.5f).OnComplete(() =>
        {
            AddTimer(_newTaskShowTime, () => _newTask.DOFade(0f, 0.5f));
        });
        UIController.Instance.UiButtons._buttonTasks.SetActive(true);
        UpdateTaskList();
    }

    /// <summary>
    /// The HUD's tasks button: opens or closes the list.
    /// </summary>
    public void ButtonTasks()
    {
        UpdateTaskList();
        _taskList.SetActive(!_taskList.activeSelf);
    }

    private void UpdateTaskList()
    {
        List<string> lines = new List<string>();
        foreach (string task in _tasks)
        {
            lines.Add(UIController.Instance.LocalizationManager.LanguageManager.GetTextValue(task));
        }
        _taskListText.text = string.Join("\n", lines.ToArray());
    }
}

/*
 * Abstract window base with a cached GraphicRaycaster and helpers that wire explicit Selectable
 * navigation for keyboard or controller focus. Each helper assigns a new explicit Navigation to
 * every element, replacing earlier links, so any direction left unset leads nowhere. Lists wrap
 * around end to end, while grids and two-dimensional lists stop at their edges. The two-column
 * inventory helper also links a header object to the first item. addNavationFor2DList_Grid splits
 * each row into per-column lists and passes them to addNavationFor2DList.
 */
using System;
using UI;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public abstract class Window_Base_UGUI : UGUI_Base
{
    public string Tag = string.Empty;
    private GraphicRaycaster grapRay_;

    /// <summary>
    /// Fetched from the same GameObject on first access and cached. When there is no such
    /// component, it stays null and is looked up again on the next access.
    /// </summary>
    public GraphicRaycaster GrapRay
    {
        get 
        { 
            if (grapRay_ == null)
            {
                grapRay_ = GetComponent<GraphicRaycaster>();
            }
            return grapRay_;
        }
    }

    /// <summary>
    /// Lays the list out as two columns: the first halfCount items on the left and the rest on the
    /// right. With 5 items, halfCount is 3, so items 0-2 form the left column and 3-4 the right,
    /// and item 3 links left to item 0. The top item of each column links up to go, and go links
    /// down to the first item only.
    /// </summary>
    protected void addNavationForInventoryList(GameObject go,List<GameObject> list)
    {
        int count = list.Count;
        // Rounds up, so an odd item goes to the left column.
        int halfCount = (list.Count + 1) / 2;
        for (int i = 0; i < count; i++)
        {
            Selectable self = list[i].GetComponent<Selectable>();
            Navigation nav = new Navigation();
            nav.mode = Navigation.Mode.Explicit;
            if (i < halfCount)
            {
                if (i != 0)
                {
                    nav.selectOnUp = list[i - 1].GetComponent<Selectable>();
                }
                else
                {
                    nav.selectOnUp = go.GetComponent<Selectable>();
                    // Navigation is a struct, so go's settings are copied, edited and assigned
                    // back, which keeps go's other links.
                    var tmpNav = go.GetComponent<Selectable>().navigation;
                    tmpNav.mode = Navigation.Mode.Explicit;
                    tmpNav.selectOnDown = self;
                    go.GetComponent<Selectable>().navigation = tmpNav;
                }
                if (i + halfCount < count)
                {
                    nav.selectOnRight = list[halfCount + i].GetComponent<Selectable>();
                }
                if (i < halfCount - 1)
                {
                    nav.selectOnDown = list[i+1].GetComponent<Selectable>();
                }
            }
            else
            {
                if (i != halfCount)
                {
                    nav.selectOnUp = list[i - 1].GetComponent<Selectable>();
                }
                else
                {
                    nav.selectOnUp = go.GetComponent<Selectable>();
                }
                if (i < count - 1)
                {
                    nav.selectOnDown = list[i + 1].GetComponent<Selectable>();
                }
                nav.selectOnLeft = list[i - halfCount].GetComponent<Selectable>();
            }
            self.navigation = nav;
        }
    }

    /// <summary>
    /// Links each element to its neighbours with wrap-around. With 4 items, item 0 goes up or left
    /// to item 3, and item 3 goes down or right to item 0. A single element links to itself, and an
    /// empty list does nothing.
    /// </summary>
    protected void addNavationForList<T>(List<T> list,bool isVertical) where T : MonoBehaviour
    {
        for (int i = 0; i < list.Count; i++)
        {
            int index = (i + 1) % list.Count;
            // Adding Count before the modulo keeps the index non-negative for i = 0.
            int lastIndex = (i - 1 + list.Count) % list.Count;
            Selectable self = list[i].GetComponent<Selectable>();
            Navigation nav = new Navigation();
            nav.mode = Navigation.Mode.Explicit;
            if (isVertical)
            {
                nav.selectOnUp = list[lastIndex].GetComponent<Selectable>();
                nav.selectOnDown = list[index].GetComponent<Selectable>();
            }
            else
            {
                nav.selectOnLeft = list[lastIndex].GetComponent<Selectable>();
                nav.selectOnRight = list[index].GetComponent<Selectable>();
            }
            self.navigation = nav;
        }
    }

    /// <summary>
    /// Same wrap-around linking as the generic version, for plain GameObjects.
    /// </summary>
    protected void addNavationForList(List<GameObject> list, bool isVertical)
    {
        for (int i = 0; i < list.Count; i++)
        {
            int index = (i + 1) % list.Count;
            int lastIndex = (i - 1 + list.Count) % list.Count;
            Selectable self = list[i].GetComponent<Selectable>();
            Navigation nav = new Navigation();
            nav.mode = Navigation.Mode.Explicit;
            if (isVertical)
            {
                nav.selectOnUp = list[lastIndex].GetComponent<Selectable>();
                nav.selectOnDown = list[index].GetComponent<Selectable>();
            }
            else
            {
                nav.selectOnLeft = list[lastIndex].GetComponent<Selectable>();
                nav.selectOnRight = list[index].GetComponent<Selectable>();
            }
            self.navigation = nav;
        }
    }
    /// <summary>
    /// Treats the list as rows of gridWidth items in order, where x is the row and y the column.
    /// With gridWidth 3 and 7 items, item 4 sits at row 1, column 1: it links up to 1, left to 3
    /// and right to 5, and has no down link because index 7 is past the end.
    /// </summary>
    protected void addNavationForList_Grid<T>(List<T> list,int gridWidth) where T : MonoBehaviour
    {
        
        for (int i = 0; i < list.Count; i++)
        {
            Selectable self = list[i].GetComponent<Selectable>();
            Navigation nav = new Navigation();
            nav.mode = Navigation.Mode.Explicit;
            int x = i / gridWidth;
            int y = i % gridWidth;
            
            if (x > 0)
            {
                int upIndex = (x -1) * gridWidth + y;

                nav.selectOnUp = list[upIndex].GetComponent<Selectable>();
            }
            int downIndex =( x + 1) * gridWidth + y;
            if (downIndex < list.Count)
            {
                nav.selectOnDown = list[downIndex].GetComponent<Selectable>();
            }
            if (y > 0)
            {
                int leftIndex = i - 1;

                nav.selectOnLeft = list[leftIndex].GetComponent<Selectable>();
            }
            // The last column of a row gets no right link, and neither does the final item of a
            // short last row.
            if (y < gridWidth - 1)
            {
                int rightIndex = i + 1;
                if (rightIndex < list.Count)
                {
                    nav.selectOnRight = list[rightIndex].GetComponent<Selectable>();
                }
            }
            self.navigation = nav;
        }
    }
    
    /// <summary>
    /// Each inner list is a column: up and down move within it, while left and right jump to the
    /// nearest column that has an element at the same index, passing over shorter columns. For
    /// column sizes 3, 1 and 3, index 2 of column 0 links right to index 2 of column 2.
    /// </summary>
    protected void addNavationFor2DList<T>(List<T>[] list) where T : MonoBehaviour
    {
        for (int i = 0; i < list.Length; i++)
        {
            int rowCount = list[i].Count;
            for (int j = 0; j < rowCount; j++)
            {
                
                Selectable self = list[i][j].GetComponent<Selectable>();
                Navigation nav = new Navigation();
                nav.mode = Navigation.Mode.Explicit;
                if (j > 0)
                {
                    int upIndex = j - 1;
                    nav.selectOnUp = list[i][upIndex].GetComponent<Selectable>();
                }
                if (j < rowCount - 1)
                {
                    int downIndex = j + 1;
                    nav.selectOnDown = list[i][downIndex].GetComponent<Selectable>();
                }
                if (i > 0)
                {
                    bool isSkip = false;
                    int leftIndex = i;//如果第二个数组开始没有元素也不后移（元素越界）
                    do
                    {
                        leftIndex--;
                        // Reaching the first column ends the search; if it is also too short, no
                        // left link is set.
                        if ( leftIndex == 0)
                        {
                            if (list[leftIndex].Count - 1 < j)
                            {
                                isSkip = true;
                            }
                            break;
                        }
                    }
                    while (list[leftIndex].Count - 1< j);
                    if (leftIndex != i && !isSkip)
                        nav.selectOnLeft = list[leftIndex][j].GetComponent<Selectable>();
                }
                if (i < list.Length - 1)
                {
                    bool isSkip = false;
                    int rightIndex = i;//不用前移（越界）
                    do
                    {
                        rightIndex++;
                        // The search stops at the last column; if it is too short as well, no
                        // right link is set.
                        if (rightIndex == list.Length - 1)
                        {

                            if (list[rightIndex].Count - 1 < j)
                            {
                                isSkip = true;
                            }
                            break;
                        }
                    }
                    while (list[rightIndex].Count - 1< j);
                    if (rightIndex != i && !isSkip)
                    {
                        nav.selectOnRight = list[rightIndex][j].GetComponent<Selectable>();
                    }
                }
                self.navigation = nav;
            }
        }
    }

    /// <summary>
    /// Cuts each row into gridWidth columns by item index modulo gridWidth, giving list.Length *
    /// gridWidth columns in row order for addNavationFor2DList to link. With gridWidth 2, a row a,
    /// b, c becomes the columns [a, c] and [b].
    /// </summary>
    protected void addNavationFor2DList_Grid<T>(List<T>[] list, int gridWidth) where T : MonoBehaviour
    {
        
        List<T>[] newList = new List<T>[list.Length * gridWidth];

        for (int i = 0; i < newList.Length; i++)
        {
            newList[i] = new List<T>();
            int x = i / gridWidth;
            int y = i % gridWidth;
            for (int j = 0; j < list[x].Count; j++)
            {
                int tmpY = j % gridWidth;
                if (tmpY == y)
                {
                    newList[i].Add(list[x][j]);
                }
               
            }
        }
        addNavationFor2DList(newList);

        
    }

    private void Main()
    {
    }

}
